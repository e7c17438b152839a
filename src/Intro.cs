/*
 * Runs the title screen. On start it caps the frame rate, requests a Play Games sign-in unless the
 * player is already signed in or has already been asked, plays the title music and updates a
 * consecutive-days-played streak stored in PlayerPrefs, reporting the streak and the gap since the
 * last play as analytics user properties. Each frame, Escape opens or closes the exit prompt or
 * closes the character panel. The button handlers move to the chapter select scene, quit, or open
 * a store page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using Prime31;
public class Intro : MonoBehaviour
{
	public GameObject exitGamePanel;
	public GameObject CharacterSelectPanel;
	public bool UnlockEveryCar;


	void Awake()
	{
    }

    IEnumerator  Start(){
		Application.targetFrameRate = 40;
        try
        {
            // The flag is set before the reachability check, so an offline launch also counts as
            // having asked.
            if (!PlayGameServices.isSignedIn() && !RALVENIXGameConstants.HasBeenAskedToLogin)
            {
                RALVENIXGameConstants.HasBeenAskedToLogin = true;
                if (Application.internetReachability != NetworkReachability.NotReachable)
                    PlayGameServices.authenticate();
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("Problem signing in. ERROR: " + ex);
        }

        // Start is a coroutine, so this delay can hold back the title music without blocking the
        // frame.
        yield return new WaitForSeconds(0.3f);
        AudioManager.aud.Title();

        // A gap of more than one day since the last play resets the streak to 1; a gap of one day
        // adds one, e.g. a stored 3 becomes 4, and so does the first launch. A later launch the
        // same day leaves it.
        if (DateMaster.instance.returnDays() > 1)
            Conseq_Days_Played = 1;
        else if (DateMaster.instance.returnDays() == 1 || Conseq_Days_Played == 0)
            Conseq_Days_Played++;

        GAHelper.UserProperty("conseq_days_played", Conseq_Days_Played.ToString());
        GAHelper.UserProperty("days_since_lastplay", ((int)DateMaster.instance.returnDays()).ToString());

    }

	/// <summary>
	/// A missing key reads as 0, which is how the streak logic in Start recognises a first launch.
	/// </summary>
	int Conseq_Days_Played
	{
		set{ PlayerPrefs.SetInt ("Conseq_Days_Played", value); }
		get { return PlayerPrefs.GetInt ("Conseq_Days_Played"); }
	}

	void Update ()
	{
		// Escape closes the exit prompt first, then the character panel, and opens the exit prompt
		// only when neither is showing. The shared popup flag is kept in step with the exit panel.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (exitGamePanel.activeInHierarchy)
			{
				RALVENIXGameConstants.isExitGamePopupActive = false;
				exitGamePanel.SetActive(false);
			}
			else if(CharacterSelectPanel.activeInHierarchy)
			{
				CharacterSelectPanel.gameObject.SetActive(false);
			}
			else
			{
				RALVENIXGameConstants.isExitGamePopupActive = true;
				exitGamePanel.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Logs the session counter and the day count, then replaces the title scene with ChapterSelect
	/// in a single-mode load.
	/// </summary>
	public void TapToContinue()
	{
        
        print("No of days : " + DateMaster.instance.returnDays());
        GAHelper.LogEvent("session_count", "Session", RALVENIXGameConstants.SessionCounter);
        GAHelper.LogEvent("install_day", "day_count", (int)DateMaster.instance.returnDays());
        NetworkReachability InternetState =  Application.internetReachability;
        PlayerPrefs.HasKey ("CurrentlyChosenCharacter");

        RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
        SceneManager.LoadScene("ChapterSelect");

	}
		
	public void ExitGameNo()
	{
		exitGamePanel.SetActive (false);
	}

	public void ExitGameYes()
	{
		Application.Quit ();
	}


	public void CharacterSelectContinue()
	{
		RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
		SceneManager.LoadScene("ChapterSelect");
	}

	public void StaticExitAd()
	{
		// Offline players get a native alert instead of the store page.
		if (Application.internetReachability != NetworkReachability.NotReachable)
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.ralnovan.drivingacademy&referrer=utm_source%3Dbackfill");
		else
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION.","YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.","OK");
	}
}
