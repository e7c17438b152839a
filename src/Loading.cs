/*
 * Keeps one loader object alive across scenes and loads a named scene asynchronously. Its child
 * objects and a progress percentage are shown while loading, and the children are hidden when it
 * is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
	
	public static Loading load;
	public Text loadingPercent;
	void Awake()
	{
		// The first instance persists and becomes load, and any later copy destroys itself.
		if (load == null)
		{
			DontDestroyOnLoad(gameObject);
			load = this;
		}
		else if(load != this)
		{
			Destroy (gameObject);
		}	
	}
	
	void Start(){
		
	}
	
	void Update(){
		
	}
	
	public void LoadLevelWithPercentage( string level )
	{
		StartCoroutine( "LoadLevelWithPercentageInternal" , level );
		foreach (Transform go in transform) 
		{
			go.gameObject.SetActive(true);
		}
	}
	
	IEnumerator LoadLevelWithPercentageInternal( string levelName )
	{
		// The text shows progress times 100, so 0.5 appears as "50".
		AsyncOperation op = Application.LoadLevelAsync( levelName );
		
		// Progress is shown at the start and again each frame until the load is done.
		loadingPercent.text =  (op.progress * 100).ToString();
		while (!op.isDone) {
			yield return null;
			loadingPercent.text =  (op.progress * 100).ToString();
		}
		
		
		Debug.Log("Loading complete");
		foreach (Transform go in transform) 
		{
			go.gameObject.SetActive(false);
		}
	}
	
	
}
