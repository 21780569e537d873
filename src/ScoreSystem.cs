using UnityEngine;
using UnityEngine.UI;

public class ScoreSystem : MonoBehaviour
{
    public AudioSource GameAudiosource;
    public AudioClip Win;
    public AudioClip Lose;
    public static int p1points;
    public static int p2points;
    public static int PointsToWin;
    public GameObject Winner;
    public GameObject Loser;
    public Text p1score;
    public Text p2score;
    public static bool alreadywonorlost;


    // Start is called before the first frame update
    void Start()
    {
        alreadywonorlost = false;
        // Start resets the target to 3. The point buttons change it afterwards.
        PointsToWin = 3;
    }

    // Update is called once per frame
    void Update()
    {
        // The result is decided once a game, and the player's win is checked first. A pause through
        // winorlose stops further scoring.
        if (p1points >= PointsToWin && alreadywonorlost == false)
        {
            Winner.SetActive(true);
            GameAudiosource.PlayOneShot(Win);
            DificultadYpuntospvictoria.winorlose = true;
            alreadywonorlost = true;

        }
        if (p2points >= PointsToWin && alreadywonorlost == false)
        {
            DificultadYpuntospvictoria.winorlose = true;
            Loser.SetActive(true);
            GameAudiosource.PlayOneShot(Lose);
            alreadywonorlost = true;
        }

        // The score text is refreshed every frame from the static counters.
        p1score.text = p1points.ToString();
        p2score.text = p2points.ToString();
    }
}
