/*
 * On a collision while the game is not paused, plays the point sound, starts the camera shake and
 * gives player one a point.
 */
using UnityEngine;

public class rightwall : MonoBehaviour
{
    public AudioSource gameaudiosource;
    public AudioClip point;

	private void OnCollisionEnter2D (Collision2D collision)
	{

        if (BallBehavior.GamePaused == false)
        {
            gameaudiosource.PlayOneShot(point);
        CameraShaker.ShakingCam = true;

        ScoreSystem.p1points +=1;
        
        }
	}
}
