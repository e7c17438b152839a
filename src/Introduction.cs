using UnityEngine;
using System.Collections;

public class Introduction : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		
		// Caps the game at 30 fps, then opens the Chapters scene after 2 seconds.
		Application.targetFrameRate = 30;
		
		yield return new WaitForSeconds(2);

		Application.LoadLevel("Chapters");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
