using UnityEngine;

public class BarBehavior : MonoBehaviour
{
    public GameObject Bar1;
    public GameObject Bar2;
    public Transform balltransform;
    public static float movespeed = .05f;


    Vector3 P1TouchPos;
    Vector3 P2TouchPos;

    void Update()
    {



        if (BallBehavior.GamePaused == false)
        {


            P1TouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition); //da las cordenadas del mouse en el plano z donde tire el
                                                                              //rayo (creo que en este caso es el 0)

            // The same script sits on both paddles. The first follows the mouse; the second eases
            // toward the ball.
            if (gameObject == Bar1)
            {
                // Both paddles share these limits on their vertical position.
                transform.position = new Vector3(transform.position.x , Mathf.Clamp(P1TouchPos.y , -4.22f , 2.87f) , 0);
            }

            if (gameObject == Bar2)
            {
                // Each frame closes a movespeed fraction of the gap to the ball, e.g. 0.05 covers
                // 5%. A higher value tracks more tightly and makes the game harder.
                transform.position = new Vector3(transform.position.x , Mathf.Clamp(Mathf.Lerp(transform.position.y , balltransform.position.y , movespeed) , -4.22f , 2.87f) , 0);
            }



        }




    }

}
