/*
 * Keeps a 2D ball moving at a fixed speed, serves it at the start of each round and reacts to its
 * collisions. OnEnable caches the Rigidbody2D in the static myRB and starts the first NextRound
 * coroutine. NextRound parks the ball at RespawnPoint, waits secondsToNextRound seconds, then
 * pushes it left or right. FixedUpdate holds the speed at normalspeed unless a round is starting,
 * and Update starts a new round when the ball stops or when another script sets NextRoundNow. The
 * static flags GamePaused, HasGameStarted and NextRoundNow are shared with the menu and pause
 * scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallBehavior : MonoBehaviour
{

    /// <summary>
    /// Static so the pause script can read the ball's velocity and restore it later.
    /// </summary>
    public static Rigidbody2D myRB;
    int normalspeed = 10;

    public Transform RespawnPoint;

    public ParticleSystem spark;
    public GameObject sparkobject;
    public AudioSource gameaduiosource;
    public AudioClip Bounce;

   
    public static float GameTime;

    public Text NextRoundText;
    public GameObject NextroundtextObject;

    /// <summary>
    /// Absolute time, in the same seconds as GameTime, at which the countdown reaches zero.
    /// </summary>
    float nextroundTimer;
    public int ballforce;
    int positiverandom;
    int secondsToNextRound;
    int negativerandom;
    public static bool HasGameStarted;

    bool startingnewround;
    /// <summary>
    /// Set to true 0.5 s after each serve, so the zero velocity during the countdown does not
    /// trigger the stopped-ball check.
    /// </summary>
    bool abletocorroutine;

    public static bool GamePaused;
    public static bool NextRoundNow;



    void Update()
    {

         if (GamePaused == false)
        {

        GameTime = Time.time;






             if (nextroundTimer > GameTime)
             {
                 // Example: with nextroundTimer at 7.0 and GameTime at 5.4, the text shows 2.
                 NextRoundText.text = Mathf.Round(nextroundTimer - GameTime).ToString();
             }

           // The ball only counts as stopped when its velocity is exactly zero.
           if (abletocorroutine && myRB.velocity == Vector2.zero)
            {
                StartCoroutine(NextRound());
                abletocorroutine = false;
                nextroundTimer = GameTime + secondsToNextRound;
            }
            

        }

        // This check sits outside the pause guard. NextRound does nothing while paused, yet the
        // flag is still cleared.
        if (NextRoundNow == true)
        {
                 StartCoroutine(NextRound());
                NextRoundNow = false;
                
        }
         

    }


    private void OnEnable()
    {
        GamePaused = false;
        abletocorroutine = false;
        // An absolute time of 4 s, which drives the countdown text for the first round.
        nextroundTimer = 4;
      secondsToNextRound = 3;
      myRB = gameObject.GetComponent<Rigidbody2D>();
      StartCoroutine(NextRound());
      // GoToGame sets this flag, and FixedUpdate uses it once.
      HasGameStarted = false;
      NextroundtextObject.SetActive(false);
    }









    private void FixedUpdate() {

        if (GamePaused == false )
        {

                if(startingnewround == false)
                {
                     //el update siempre te mantiene la pelota en la misma velocidad.
            if (myRB.velocity.magnitude > normalspeed)
            {
                // Normalizing keeps the direction and only rescales the speed, so (12,16) becomes
                // (6,8).
                myRB.velocity = myRB.velocity.normalized * normalspeed;
            }

            else if (myRB.velocity.magnitude < normalspeed)
            {
                // A zero velocity normalizes to zero, so a stopped ball stays stopped here.
                myRB.velocity = myRB.velocity.normalized * normalspeed;
            }

            

            
                    if (HasGameStarted == true)
                    {
                     // A single extra push of ballforce along x and 100 along y. Clearing the flag
                     // keeps it from repeating.
                     myRB.AddForce(new Vector2(ballforce, 100));
                     HasGameStarted = false;
                }
                }


        }



    }

        void OnCollisionEnter2D(Collision2D collision)
    {
       if (GamePaused == false )
        {
          gameaduiosource.PlayOneShot(Bounce);
        spark.Play();




            if (collision.gameObject.CompareTag("P1"))
            {
                // The horizontal force is tiny, and the next FixedUpdate resets the speed, so this
                // mostly bends the ball's direction by a random vertical amount.
                myRB.AddForce(new Vector2(1 , Random.Range(-200 , 200)));
            }


            else if (collision.gameObject.CompareTag("P2"))
            {
                myRB.AddForce(new Vector2(-1 , Random.Range(-200 , 200)));
            }

            else if (collision.gameObject.CompareTag("WALL"))
            {

               if (myRB.velocity.x < 0)
                {
                    // Adds to the ball's current horizontal direction.
                    myRB.AddForce(new Vector2(Random.Range(-200 , 0) ,0));
                }
                else if (myRB.velocity.x > 0)
                {
                    myRB.AddForce(new Vector2(Random.Range(200 , 0) ,0));
                }




            }

            if (collision.gameObject.CompareTag("PointWall"))
            {
                // Resets the countdown before serving again, so the text counts down from
                // secondsToNextRound.
                nextroundTimer = GameTime + secondsToNextRound;
                StartCoroutine(NextRound());
            }


        }
    }



    IEnumerator NextRound()
    {
        // Not twice at once: after a point the stopped-ball check in Update calls this again.
        if (GamePaused == false && startingnewround == false)
        {
            NextroundtextObject.SetActive(true);
            myRB.velocity = Vector3.zero;
            startingnewround = true;
            Debug.Log("started");

            gameObject.transform.position = RespawnPoint.transform.position;
            yield return new WaitForSeconds(secondsToNextRound);
            startingnewround = false;
            Debug.Log("ended");
            NextroundtextObject.SetActive(false);

            // A random integer from -100 to 99 picks the side: below zero gives +100, otherwise
            // -100. The vertical force is a random value from -50 to 49.
            myRB.AddForce(new Vector2((Random.Range(-100 , 100) < 0 ? 100 : -100) , Random.Range(-50 , 50)));

            yield return new WaitForSeconds(.5f);
            abletocorroutine = true;

        }
    }

}
