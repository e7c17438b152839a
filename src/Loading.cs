using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Persistent loading overlay; the first instance survives scene loads and later copies destroy
/// themselves.
/// </summary>
public class Loading : MonoBehaviour {
	
	public static Loading load;
	public Text loadingPercent;
	void Awake()
	{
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
		AsyncOperation op = Application.LoadLevelAsync( levelName );
		
		// Progress is read once before the first yield, so the text shows only the starting value.
		loadingPercent.text =  (op.progress * 100).ToString();
		yield return op;
		
		
		Debug.Log("Loading complete");
		// Hides every child once the scene load finishes, undoing the SetActive(true) in
		// LoadLevelWithPercentage.
		foreach (Transform go in transform) 
		{
			go.gameObject.SetActive(false);
		}
	}
	
	
}
