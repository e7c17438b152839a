using UnityEngine;

public class ResetLevel : MonoBehaviour {

	void Start () {
	
	}
	
	//Method Added for ResetLevel
	public void Reset()
	{
		// Reloads the currently loaded level index in single mode.
		Application.LoadLevel(Application.loadedLevel);
	}
}
