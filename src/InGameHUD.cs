using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Steps through intro pages. After the last page it plays the siren on police cars, starts the
/// camera in lesson modes and sets the banner in City.
/// </summary>
public class InGameHUD : MonoBehaviour
{
    public GameObject[] allPages;

	int pageCounter;

	public bool isTutorial;

	public GameObject tutorialObj;

    public GameObject selectControlPanel;

    void Start()
	{
		RALVENIXAdHelper.ToggleBanner(false);
        for(int i=0; i< allPages.Length; i++)
        {
			allPages[i].SetActive(false);
			// Runs on every pass, so page 0 ends up as the only visible page.
			allPages[0].SetActive(true);
		}	
		if(isTutorial){
			// On a first tutorial run, page 0 is shown again after 6 seconds.
			if(!tutorialCompleted){
				Invoke("ShowTutorial", 6.0f);
				SelectControl(1);
			}
			else{
				NextPage();
			}
		}
		else{
			NextPage();
		}
        // Every start but a first tutorial run stores control 2; that run keeps the 1 set above.
        if(!isTutorial || tutorialCompleted)
            SelectControl(2);
    }
	// Update is called once per frame
	void Update()
	{
	}
	public void NextPage()
	{
        // pageCounter starts at 0, so the first call shows page 1.
        pageCounter++;
        for(int i=0; i< allPages.Length; i++)
        {
            allPages[i].SetActive(false);
            if(i == pageCounter)
            {
                allPages[i].SetActive(true);
            }
        }

        
        // True only once the counter is one past the last index, which means every page is hidden.
        if (pageCounter == allPages.Length)
        {
			if(FindObjectOfType<Cars>()!=null)
			{
				// Only these two car names play a siren.
				if(FindObjectOfType<Cars>().carName=="Bmw_PoliceCar" || FindObjectOfType<Cars>().carName == "Lamborghini_PoliceCar")
				{
					FindObjectOfType<Cars>().PoliceSiren.Play();
				}
			}

            
			if(RALVENIXGameConstants.GameMode=="Academy" || RALVENIXGameConstants.GameMode=="License"){
				StartCam();
			}

            string sceneName = SceneManager.GetActiveScene().name;
            Debug.Log("OnLevelWasLoaded sceneName " + sceneName);

            if (sceneName == "City" && RALVENIXGameConstants.IsInGameBannerOn == 0)
            {
                Debug.Log("OnLevelWasLoaded sceneName " + sceneName + " hide banner");
                RALVENIXAdHelper.ToggleBanner(false);
            }
            else if (sceneName == "City" && RALVENIXGameConstants.IsInGameBannerOn == 1)
            {
                Debug.Log("OnLevelWasLoaded sceneName " + sceneName + " show banner");
                RALVENIXAdHelper.ToggleBanner(true);
            }
        }
    }

	public void StartCam()
    {
	}

	public void ShowTutorial(){
		allPages[0].SetActive(true);
	}
	public void StartGame(){
		tutorialCompleted = true;
		// The control panel is shown once: 0 means not yet shown, and showing it stores 1.
		if(PlayerPrefs.GetInt("InitalControlSetup",0/*not tut shown*/) == 0)
		{
			ShowInitialControlSelection();
		}else
		{
			ContinuePressedSelectControlScreen();
		}
    }
	#region Control Selection Screen Initially

	private void ShowInitialControlSelection()
	{
		#region Analytics Handling
		GAHelper.LogEvent("ftue", "tap_htp", string.Empty);
		#endregion
		selectControlPanel.gameObject.SetActive(true);
		PlayerPrefs.SetInt("InitalControlSetup",1/*shown*/);//that means tut shown
	}


    public void SelectControl(int control)
    {
        PlayerPrefs.SetInt("drive", control);
        if (UIManager.ui != null)
        {
			UIManager.ui.UpdateDrive();
        }

        // Control 1 means flipped controls, as in Settings; any other value clears the flag.
        if(control == 1)
        {
            RALVENIXGameConstants.ControlsFlipped = true;
        }
        else
        {
            RALVENIXGameConstants.ControlsFlipped = false;
        }
    }

    	
	public void ContinuePressedSelectControlScreen(){
		Camera.main.GetComponent<CarCameras>().StartCam();
		// Hides the whole HUD after the camera starts.
		this.gameObject.SetActive(false);

		string sceneName = SceneManager.GetActiveScene().name;
		if (sceneName == "City" && RALVENIXGameConstants.IsInGameBannerOn == 0)
		{
			Debug.Log("OnLevelWasLoaded sceneName " + sceneName + " hide banner");
			RALVENIXAdHelper.ToggleBanner(false);
		}
		else if (sceneName == "City" && RALVENIXGameConstants.IsInGameBannerOn == 1)
		{
			Debug.Log("OnLevelWasLoaded sceneName " + sceneName + " show banner");
			RALVENIXAdHelper.ToggleBanner(true);
		}
	}

	#endregion

	/// <summary>
	/// Kept in preferences so it survives restarts; each set writes to disk straight away.
	/// </summary>
	public static bool tutorialCompleted{get{return PlayerPrefsX.GetBool("tutorialCompleted", false);}
		set{PlayerPrefsX.SetBool("tutorialCompleted", value);PlayerPrefs.Save(); }}
}
