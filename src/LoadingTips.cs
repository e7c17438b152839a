/*
 * Shows a made-up loading percentage. Start adds a random 10 to 29 every 0.6 seconds, jumps to 100
 * once the total reaches 75, and then starts itself again with no end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class LoadingTips : MonoBehaviour {
	public Text loadingPercentage;
	private int loadingInt;
	
	void Awake(){
	}
	void doLogic(){
		Debug.Log("doLogic");
		StartText();
	}
	
	void StartText(){
		float t = 0;
			Debug.Log("loadingInt " + loadingInt + "t " + t);
		while(loadingInt < 100){
			loadingInt= (int)Mathf.Lerp (loadingInt, 100, t);
			t +=  0.0005f;	
			Debug.Log("loadingInt " + loadingInt + "t " + t);
		}
	}
	
	IEnumerator Start(){
		loadingInt+= UnityEngine.Random.Range(10,30);
		// For example, 40 + 25 = 65 is shown as it is, while a later 65 + 12 = 77 becomes 100.
		if(loadingInt >= 75){
			loadingInt= 100;
		}
		loadingPercentage.text = "LOADING..." +  loadingInt.ToString() + "%";
		yield return new WaitForSeconds(0.6f);

		StartCoroutine(Start());
	}
	
	void ShowOk(){
		Destroy(gameObject.transform.parent.gameObject);
		CancelInvoke("ShowOk");
	}
}
