/*
 * GoToGame switches from the menu to the game. It stops the menu video and audio, hides the menu
 * camera and video, then shows the game camera and video and plays the game audio.
 */
using UnityEngine;
using UnityEngine.Video;

public class MenuButtonsFunctions : MonoBehaviour
{

    public GameObject MenuCamera;
    public GameObject GameCamera;


    public GameObject MenuVideo;
    public GameObject GameVideo;

    public VideoPlayer menuvideoplayer;
    public VideoPlayer gamevideoplayer;


    public AudioSource MenuAudiosource;
    public AudioSource GameAudiosource;



    public void GoToGame()
    {
        menuvideoplayer.Stop();
        gamevideoplayer.Play();
        // Lets BallBehavior's FixedUpdate apply its one-time extra push to the ball.
        BallBehavior.HasGameStarted = true;

        MenuVideo.SetActive(false);
        MenuCamera.SetActive(false);
        GameVideo.SetActive(true);
        GameCamera.SetActive(true);
        MenuAudiosource.Stop();
        GameAudiosource.Play();
    }

}
