/*
 * Keeps a loading object alive across one scene change and reacts to a scene-load failure message.
 * Start applies the vehicle icons if they are set, marks the object to survive loading and resets
 * the time scale to 1. When the next level loads, the object destroys itself three seconds later.
 * HandleLog stores the log text and stack. When the text reports a scene missing from the build
 * settings, it shows an Android alert whose button reply goes to TakeUserToTheChapterSelect.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Prime31;


public class LoadingScene : MonoBehaviour {
	public DynamicIcons dynamicVehicleIcons;
    

    #region unity methods
    void Start () {

		if (dynamicVehicleIcons != null)
		{
			dynamicVehicleIcons.ApplyCurrentIcons();
		}
		
		DontDestroyOnLoad(gameObject);

		print ("Loading added ");
		// Invoke runs on scaled time, so Destruct's three-second delay would never end at a time
		// scale of 0.
		Time.timeScale = 1;
    }

	void Update () {
	}

	void OnLevelWasLoaded (int level) {
        Invoke("Destruct",3);
	}
	#endregion

	public void Destruct () {
		Destroy(gameObject);
	}

	#region Custom Methods
	
	    public string output = string.Empty;
    public string stack = string.Empty;
	
	/// <summary>
	/// Handles the log.
	/// </summary>
	/// <param name="logString">Log string.</param>
	/// <param name="stackTrace">Stack trace.</param>
	/// <param name="type">Type.</param>
	void HandleLog(string logString, string stackTrace, LogType type)  
	{
		       output = logString;
        stack = stackTrace;
		
		Debug.Log ("HandleLog output " + output + "stack " + stack);
		if(output.Contains("couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.")){
			EtceteraAndroidManager.alertButtonClickedEvent += TakeUserToTheChapterSelect;
        	EtceteraAndroid.showAlert("Oops! We’re stuck in a traffic jam.", "This can happen if there is insufficient space on your device, or there is an error with the downloads. \n Tap Reset to clear downloads and try again.", "Not Now", "Reset");
		}
		
	}
	 
	   private void TakeUserToTheChapterSelect( string text )
    {
        // The handler unsubscribes first, so it runs once for each alert.
        EtceteraAndroidManager.alertButtonClickedEvent -= TakeUserToTheChapterSelect;

        if ( text == "Not Now" )
        {
			SceneManager.LoadSceneAsync("ChapterSelect");
        }
        else if ( text == "Reset" )
        {
            // Reset raises the stored bundle version, from the default 1 to 2, before reopening
            // ChapterSelect.
            int asesetBundleVersion = PlayerPrefs.GetInt ("assetBundleVersion", 1);
			asesetBundleVersion ++;
			PlayerPrefs.SetInt ("assetBundleVersion", asesetBundleVersion);
			 SceneManager.LoadSceneAsync("ChapterSelect");
        }
    

} 
	#endregion
}
