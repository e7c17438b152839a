using UnityEngine;

public class DisableOnTOuch : MonoBehaviour {

	void OnTriggerEnter(Collider obj){
		if (obj.gameObject.tag == "Car") {

			// Only hides the renderer; the collider and object stay active.
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
		}
	}

}
