/*
 * Hides this object's mesh when a Car-tagged collider enters its trigger.
 */
using UnityEngine;

public class DisableOnTOuch : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Car") {

			gameObject.GetComponent<MeshRenderer> ().enabled = false;
		}
	}

}
