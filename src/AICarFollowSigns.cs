/*
 * On entering an AI_Stop trigger, looks up the Rigidbody three parents above the stop collider and
 * stops that car if it carries a TSSimpleCar.
 */
using UnityEngine;

public class AICarFollowSigns : MonoBehaviour {
	
	Rigidbody body;
	TSSimpleCar myCar;
	SAICSmartAICar myTriggerCar;

	bool StopCar;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider col) {
		if(col.gameObject.tag=="AI_Stop")
		{
						// The stop collider must sit three levels below the car's Rigidbody.
						body = col.transform.parent.parent.parent.GetComponent<Rigidbody> ();
						if (body.GetComponent<TSSimpleCar> () != null) {
								myCar = body.GetComponent<TSSimpleCar> ();
						} else {
								myCar = null;
						}
						StopCar = true;
			if (myCar != null) {
				myCar.StopCarMovement ();

			}
		}
		
	}
}
