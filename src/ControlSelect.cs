/*
 * Lets the player choose left- or right-hand drive. The choice is stored in the "drive" pref (1
 * for left, 2 for right) and passed on to GameManager and UIManager.
 */
using UnityEngine;

public class ControlSelect : MonoBehaviour {

	public UnityEngine.UI.Button LHC;
	public UnityEngine.UI.Button RHC;
	// Use this for initialization
	void Start () {
	
		// The default of 2 preselects right-hand drive. The button for the current choice is
		// disabled, so only the other one can be pressed.
		if(PlayerPrefs.GetInt("drive",2)==1){
			LHC.interactable = false;
		}else{
			RHC.interactable = false;
		}

			GameManager.gameManager.gameObject.GetComponent<AudioSource> ().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each select method swaps which button is enabled and saves at once. When a GameManager
	/// exists, it also applies the drive and refreshes the UI.
	/// </summary>
	public void SelectLHC(){
	
		LHC.interactable = false;
		RHC.interactable = true;

		PlayerPrefs.SetInt("drive",1);
		PlayerPrefs.Save();

		if(GameManager.gameManager!=null){
			GameManager.gameManager.currentDrive=GameManager.allDrives.LEFT_HAND;
			UIManager.ui.UpdateDrive();
			print (PlayerPrefs.GetInt ("drive"));
		}
	}

	public void SelectRHC(){
		
		RHC.interactable = false;
		LHC.interactable = true;

		// Saved before the GameManager check, as the left-hand choice is.
		PlayerPrefs.SetInt("drive",2);
		PlayerPrefs.Save();

		if(GameManager.gameManager!=null){
			GameManager.gameManager.currentDrive=GameManager.allDrives.RIGHT_HAND;
			UIManager.ui.UpdateDrive();
			print (PlayerPrefs.GetInt ("drive"));

		}


	}

	/// <summary>
	/// Restores normal time and hides this panel.
	/// </summary>
	public void OnContinue(){
		
		Time.timeScale = 1f;

		gameObject.SetActive (false);



	}

}
