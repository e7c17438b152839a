/*
 * Drives a parent AI car from a trigger detector. The car starts frozen and disabled. A front
 * detector halts it on touching another car's body or an AI_Stop zone, and frees it when that
 * contact leaves. A rear detector re-enables it when another car's body enters. Each change pairs
 * a Rigidbody constraint with turning the car script on or off.
 */
using UnityEngine;


public class AIBehaviour : MonoBehaviour {
	
	public bool isFrontDetector;

	SAICSmartAICar myCar;
	private Rigidbody rigid;

	// Use this for initialization
	void Start () 
	{
		myCar = transform.parent.GetComponent<SAICSmartAICar>();
		rigid = transform.parent.GetComponent<Rigidbody>();
		
		// The car is held in place until a trigger releases it.
		rigid.constraints = RigidbodyConstraints.FreezePosition;
		myCar.motorInput = 0f;
		myCar.enabled = false;
	}

	void Update ()
	{
		if(myCar != null && myCar.waypointsContainer != null && rigid != null)
		{
			// Once every waypoint is passed, the car is frozen and disabled again on each frame,
			// so any later trigger release is undone.
			if(myCar.totalWaypointPassed >= myCar.waypointsContainer.waypoints.Count)
			{
				rigid.constraints = RigidbodyConstraints.FreezePosition;
				myCar.enabled = false;
			}
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.transform.parent != null && col.transform.parent.parent != null) {
			if (col.gameObject.tag == "Car" || col.gameObject.name == "body") {	
				if (col.transform.parent.parent.GetComponent<Rigidbody> () != null) {
					if (isFrontDetector) {
						rigid.constraints = RigidbodyConstraints.None;
						myCar.enabled = false;
					} else {
						rigid.constraints = RigidbodyConstraints.None;
						myCar.enabled = true;
					}
				}
			}
		}
		// This block runs after the first one. A front detector touching a "body" collider with a
		// rigidbody grandparent therefore ends frozen, not freed.
		if (col.gameObject.name == "body" || col.gameObject.tag == "AI_Stop") {
			if(isFrontDetector){
				rigid.constraints = RigidbodyConstraints.FreezePosition;
				myCar.enabled = false;
			}
		}
	}

	void OnTriggerStay(Collider col)
	{
		if (col.transform.parent != null && col.transform.parent.parent != null)
			if (col.transform.parent.parent.GetComponent<Rigidbody> () != null) {
				if (isFrontDetector) {
					rigid.constraints = RigidbodyConstraints.FreezePosition;
					myCar.enabled = false;
				}
			}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.transform.parent != null && col.transform.parent.parent != null)
			if (col.transform.parent.parent.GetComponent<Rigidbody> () != null) {
				if (isFrontDetector) {
					myCar.enabled = true;
					rigid.constraints = RigidbodyConstraints.None;
				}
			}
		if (col.gameObject.name == "body" || col.gameObject.tag == "AI_Stop") {
			if(isFrontDetector){
				rigid.constraints = RigidbodyConstraints.None;
				myCar.enabled = true;
			}
		}
	}
}
