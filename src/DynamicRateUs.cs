/*
 * Activates one of two buttons at start: rate-us when GameConstants.dynamic_rateus is true,
 * otherwise purchase. Having no network clears that shared flag first, so purchase is shown.
 */
using UnityEngine;

public class DynamicRateUs : MonoBehaviour {

    public GameObject puchaseButton;
    public GameObject rateUsButton;
    
    // Use this for initialization
    void Start () {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            GameConstants.dynamic_rateus = false;
        }

        if (GameConstants.dynamic_rateus)
        {
            rateUsButton.SetActive(true);
        }
        else
        {
            puchaseButton.SetActive(true);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
