/*
 * Switches the object's Animator to the Empty state five seconds after start, or five seconds
 * after StartIenumeratoe is called.
 */
using UnityEngine;
using System.Collections;

public class CamAutoStop : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Invoke ("Stop", 5.0f);
	}

	void Stop(){
		CancelInvoke ("Stop");
		if (GetComponent<Animator> () != null) {
			GetComponent<Animator> ().Play ("Empty");
		}
	}

	public void StartIenumeratoe(){
		StartCoroutine ("stopenim");
	}

	IEnumerator stopenim(){
		yield return new WaitForSeconds (5.0f);
		GetComponent<Animator>().Play ("Empty");
	}
}
