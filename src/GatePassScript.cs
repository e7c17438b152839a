/*
 * Drives a barrier's Animator from car trigger events. With autoOpen, a Car entering plays the
 * exit or entry animation chosen by isEntryStopper, and leaving returns the barrier to the
 * matching idle state. Without autoOpen, the first Car entry plays the exit animation and destroys
 * this trigger object, so the barrier is not reset afterwards.
 */
using UnityEngine;

public class GatePassScript : MonoBehaviour
{

    public GameObject exitpass;
    public bool autoOpen;

    public bool isEntryStopper;

    // Use this for initialization
    void Start()
    {
        if (!isEntryStopper)
        {
            exitpass.GetComponent<Animator>().Play("idel");
        }
        else
        {
            exitpass.GetComponent<Animator>().Play("idel2");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (autoOpen)
        {
            if (other.gameObject.tag == "Car")
            {
                if (!isEntryStopper)
                {
                    exitpass.GetComponent<Animator>().Play("Exit_Stoper_Animation");
                }
                else
                {
                    exitpass.GetComponent<Animator>().Play("Entry_Stoper_Animation");
                }
            }
        }
        else
        {
            if (other.gameObject.tag == "Car")
            {
                exitpass.GetComponent<Animator>().Play("Exit_Stoper_Animation");
                // Destroying this trigger object, not exitpass, leaves exitpass in the animation
                // just played and ends further trigger events.
                Destroy(gameObject);
            }
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (autoOpen)
        {
            if (other.gameObject.tag == "Car")
            {
                if (!isEntryStopper)
                {
                    exitpass.GetComponent<Animator>().Play("idel");
                }
                else
                {
                    exitpass.GetComponent<Animator>().Play("idel2");
                }
            }
        }
    }



}
