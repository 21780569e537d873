/*
 * On a collision while the game is not paused, plays the point sound, gives player two a point and
 * starts the camera shake.
 */
using UnityEngine;

public class Leftwall : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (BallBehavior.GamePaused == false )
        {
            gameaudiosource.PlayOneShot(point);
        ScoreSystem.p2points += 1;
        CameraShaker.ShakingCam = true;
        }
    }

    public AudioSource gameaudiosource;
    public AudioClip point;
}
