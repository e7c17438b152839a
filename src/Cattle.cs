using UnityEngine;

public class Cattle : MonoBehaviour {

    public Animator myAnimator;

    void Start()
    {
        // The event is static, so one car trigger animates every subscribed herd.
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
