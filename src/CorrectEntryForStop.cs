using UnityEngine;

public class CorrectEntryForStop : MonoBehaviour {

	public StopSign myStop;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag=="Car"){
			// Entering this trigger flags the stop sign as passed from the wrong side.
			myStop.collidedWithWrongSide=true;
		}
	}
}
