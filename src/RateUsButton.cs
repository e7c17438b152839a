/*
 * Hides the rate-us button, and the first StarsRequired object found, when the dynamic rate-us
 * flag is off or the "rated" key holds 1.
 */
using UnityEngine;

public class RateUsButton : MonoBehaviour {

    public void Start()
    {
        if (GameConstants.dynamic_rateus == false)
        {
            if(FindObjectOfType<StarsRequired>()!=null)
            {
                FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
            }
            print("here");
            this.gameObject.SetActive(false);
        }
        // A missing "rated" key reads as 0, which counts as not rated. This check runs even after
        // the first one has already hidden the button.
        if (PlayerPrefs.GetInt("rated") == 1)
        {
            if (FindObjectOfType<StarsRequired>() != null)
            {
                FindObjectOfType<StarsRequired>().gameObject.SetActive(false);
            }
            this.gameObject.SetActive(false);
        }
    }

	void Update () {
	
	}
}
