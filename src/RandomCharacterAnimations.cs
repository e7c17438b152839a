/*
 * Starts a random animation on each enable by setting the Animator's "AnimIndex" integer.
 */
using UnityEngine;

public class RandomCharacterAnimations : MonoBehaviour {

    private Animator characterAnimator;
    public int numberOfAnimationsAvailable;

    void OnEnable()
    {
        characterAnimator = GetComponent<Animator>();
        // Integer Random.Range excludes its upper bound, so with 3 animations the index is 0, 1 or
        // 2.
        PlayAnimation(Random.Range(0, numberOfAnimationsAvailable));
    }

	void PlayAnimation (int animIndex) {
        try
        {
            characterAnimator.SetInteger("AnimIndex", animIndex);
        }
        catch(System.Exception ex)
        {
            Debug.LogWarning("Exception animating character. ERROR: " + ex);
        }
	}

    void Update () {

    }
	

}
