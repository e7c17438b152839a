using UnityEngine;

public class Checkpointer : MonoBehaviour {

	/// <summary>
	/// GetComponentsInChildren includes this object's own transform, so index 0 is the parent.
	/// </summary>
	Transform[] cp;

	Vector3 cpPosition;

	int lookAtIndex;

	Transform arrow;

	// Use this for initialization
	void Start () {

		if (GameObject.Find ("CheckpointArrow")) {
			arrow = GameObject.Find ("CheckpointArrow").transform;
		} else {
			Debug.LogWarning("No Checkpoint Arrow found.");
		}

		int count = 0;



		Transform[] trans = GetComponentsInChildren<Transform>();

		foreach (Transform child in trans) {

			count++;

		}

	

		cp = new Transform[count];
		count = 0;
		foreach (Transform child in trans) {

			cp[count] = child;
			count++;
		}


		Debug.Log (cp.Length);

		// Nothing reached yet: the arrow aims at the first checkpoint.
		SetLast (0);

		// Turns the arrow every 0.05 seconds rather than every frame.
		InvokeRepeating("PointAt", 0.05f, 0.05f);




	}



	void PointAt(){

		if (lookAtIndex < cp.Length && arrow != null) {

			Quaternion lookAt = Quaternion.LookRotation (cpPosition - arrow.position);

			// Steps by the 0.05 second repeat interval, not the last frame's time.
			arrow.rotation = Quaternion.Slerp (arrow.rotation, lookAt, 5 * 0.05f);

		}
	}


	public void SetLast(int last){

		// Aims at the checkpoint after the one just reached; past the last one the arrow hides.
		lookAtIndex = last + 1; 

		if (arrow == null) {
			return;
		}

		if (lookAtIndex < cp.Length) {
			cpPosition = cp [lookAtIndex].position;
			arrow.gameObject.SetActive (true);
		} else {

			arrow.gameObject.SetActive (false);
		}
	}

}
