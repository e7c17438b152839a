/*
 * Invokes the shared static cattleMoveEvent, which every enabled Cattle listens to, whenever a
 * collider tagged "Car" enters this trigger.
 */
using UnityEngine;

public class CattleMove : MonoBehaviour {

    public static UnityEngine.Events.UnityEvent cattleMoveEvent = new UnityEngine.Events.UnityEvent();


    void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Car")
        {

            cattleMoveEvent.Invoke();
        }
    }


}
