/*
 * Fires the "win" trigger on this object's Animator each time the object is enabled.
 */
using UnityEngine;


public class Onenableanimation : MonoBehaviour
{


    void OnEnable() {

        gameObject.GetComponent<Animator>().SetTrigger("win");

    }





}
