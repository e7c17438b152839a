/*
 * Tracks whether an on-screen driving button is held, with isDown setting isPressed and isUp
 * clearing it; accelerator and brake buttons also read the "First Time" PlayerPrefs value at
 * start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrivingButtons : MonoBehaviour {

	public bool isPressed,isAcce,isBrake;

	private bool blinked;
	private Animator myAnimator;
	private Image myImage;

	void Start(){
		if(isAcce || isBrake){
			myAnimator = GetComponent<Animator>();
			myImage = GetComponent<Image>();

            // A value of 1 stops the pedal animation and forces the image to opaque white; any
            // other value hides the brake button and leaves the accelerator animating.
            if (PlayerPrefs.GetInt("First Time") == 1)
            {

                if (myAnimator != null)
                {

                    myAnimator.enabled = false;
                }

                myImage.color = Color.white;

            }
            else if(isBrake)
            {
                this.gameObject.SetActive(false);
            }
		}
	}

	void Update () {

	}

	public void isDown(){
		isPressed = true;
		blinked = true;

        // Only the pedals have the hint (Start fetches myAnimator and myImage for them alone).
        if (PlayerPrefs.GetInt("First Time") == 1 || !(isAcce || isBrake))
            return;

        // Stops the hint blink on first press.
        if (myAnimator != null)
            myAnimator.enabled = false;
		myImage.color = new Vector4(1f,1f,1f,1f);
	}

	public void isUp(){
		isPressed= false;
	}

}
