/*
 * Loads a scene in two steps. LoadLevel stores the target name in a static field and opens the
 * "Loading" scene. The Loader in that scene then starts an async load of the stored name from
 * Start. The static field keeps the name across the scene change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Loader : MonoBehaviour {
	public static Loader loader;

	private static string levelName;

	public Texture2D emptyProgressBar;
	public Texture2D fullProgressBar;

	AsyncOperation async = null;

	public static void LoadLevel(string name, bool showLoading = true){
		levelName = name;
		SceneManager.LoadScene ("Loading");
	}

	// Use this for initialization
	void Start () {
		
		StartCoroutine ("LoadALevel", levelName);
	}

	void Update() {
		if (async != null) {
			Debug.Log ("async.progress " + async.progress);
		}
	}



	IEnumerator LoadALevel(string levelName) {

		async = SceneManager.LoadSceneAsync (levelName);
		// The coroutine resumes only after the load finishes. Until then, Update logs the
		// progress.
		yield return async;
	}
}
