/*
 * Button handlers for difficulty, points to win, pause and restart, all working through static
 * fields of other scripts. The difficulty buttons set BarBehavior.movespeed, and the points
 * buttons set ScoreSystem.PointsToWin. Pause saves the ball's velocity and position through
 * BallBehavior.myRB, and DesPausa restores them, so DesPausa depends on Pause having set RBbola
 * first. Update opens the end menu whenever ScoreSystem sets winorlose.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DificultadYpuntospvictoria : MonoBehaviour
{

    public static bool winorlose;
    public GameObject MenuPausa;
    Rigidbody2D RBbola;
    Vector2 lastvelocityball;
    Vector3 lastballPosition;
    public GameObject Bola;
    public GameObject menu;


    private void Awake()
    {
        winorlose = false;
    }

    private void Update()
    {
        if (winorlose == true)
        {
            PausaWinOrLose();
        }
    }





    public void dificil()
    {
        // movespeed is the Lerp fraction per frame that moves the computer's bar toward the ball's
        // y, so a larger value tracks the ball faster.
        BarBehavior.movespeed = .081f;
    }

    public void medio()
    {
        BarBehavior.movespeed = .07f;
    }


    public void facil()
    {
        BarBehavior.movespeed = .05f;
    }


    public void OncePuntos()
    {
        ScoreSystem.PointsToWin = 11;
    }

    public void SietePuntos()
    {
        ScoreSystem.PointsToWin = 7;
    }

    public void TresPuntos()
    {
        ScoreSystem.PointsToWin = 3;
    }



    public void Pausa()
    {
        RBbola = BallBehavior.myRB;
        lastvelocityball = RBbola.velocity;
        BallBehavior.GamePaused = true;
        MenuPausa.SetActive(true);

        lastballPosition = Bola.transform.position;
        RBbola.velocity = Vector2.zero;
        Bola.transform.position = lastballPosition;

    }

    public void DesPausa()
    {
        BallBehavior.GamePaused = false;

        Bola.transform.position = lastballPosition;
        MenuPausa.SetActive(false);
        RBbola.velocity = lastvelocityball;
    }


    public void PausaWinOrLose()
    {
        BallBehavior.GamePaused = true;
        menu.SetActive(true);
    }





    public void Volveralmenu()
    {
        ScoreSystem.p1points = 0;
        ScoreSystem.p2points = 0;
        // Reloading the scene resets the scene objects, but static fields keep their values, so
        // the scores are cleared here by hand.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void ResetRound()
    {
        BallBehavior.GamePaused = false;
        winorlose = false;
        ScoreSystem.alreadywonorlost = false;
        menu.SetActive(false);
        ScoreSystem.p1points = 0;
        ScoreSystem.p2points = 0;
        // BallBehavior serves a new ball on its next Update.
        BallBehavior.NextRoundNow = true;


    }

    public void Exit()
    {
        Application.Quit();
    }
}
