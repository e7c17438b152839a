using UnityEngine;

public class Cattle : MonoBehaviour {

    public Animator myAnimator;

    void OnEnable()
    {
        // The event is static, so one car trigger animates every subscribed herd. Subscribed on
        // each enable, as OnDisable unsubscribes.
        CattleMove.cattleMoveEvent.AddListener(MoveCattle);
    }

    void OnDisable()
    {
        CattleMove.cattleMoveEvent.RemoveListener(MoveCattle);
    }
    void MoveCattle()
    {
        myAnimator.SetTrigger("Move");
    }
}
