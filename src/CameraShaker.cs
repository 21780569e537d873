/*
 * While the static ShakingCam is true, moves the camera each frame to a random spot near the
 * origin at z -10 with a random roll. It also schedules StopShaking after ShakingTime, which
 * restores the position and rotation saved in Start.
 */
using UnityEngine;

public class CameraShaker : MonoBehaviour
{

[HideInInspector]
    public static bool ShakingCam;

     Vector3 startingPosition;
     Vector3 startingRotation;

     float RandomRangeX;
     float RandomRangeY;


     float RandomRangeXR;
     float RandomRangeYR;
     float RandomRangeZR;

     public float ShakingTime;






    private void Start()
    {
        ShakingCam = false;
        startingPosition = gameObject.transform.position;
        startingRotation = gameObject.transform.eulerAngles;
    }

    private void Update()
    {

        RandomRangeX = Random.Range(-.3f , .3f);
        RandomRangeY = Random.Range(-.3f , .3f);
        RandomRangeZR = Random.Range(-2f , 2f);

         if (ShakingCam == true)
        {
            // This is an absolute position, not an offset from startingPosition.
            gameObject.transform.position = new Vector3(RandomRangeX , RandomRangeY , -10);
            gameObject.transform.eulerAngles = new Vector3(0 , 0 , RandomRangeZR);
            // Invoke is called on every shaking frame, so several calls may be queued. The first
            // one to run ends the shake.
            Invoke("StopShaking" , ShakingTime);
        }

    }

    void StopShaking()
    {
        ShakingCam = false;
        gameObject.transform.position = startingPosition;
        gameObject.transform.eulerAngles = startingRotation;
    }







}
