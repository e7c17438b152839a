/*
 * Handles the Escape key, which Unity also raises for the Android back button, once per frame from
 * one persistent object and turns each press into a single close or navigation action. Update
 * tests conditions in a fixed order: an open Deals object first, then the Store scene, then
 * settings, then handling that depends on the active scene. Each matched case returns or ends the
 * chain. It reads and clears shared flags in RALVENIXGameConstants and calls static instances of
 * other screens, so those flags must stay in step with what is actually open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RALVENIXBackButtonHelper : MonoBehaviour
{
	static RALVENIXBackButtonHelper instance;

	void Awake()
	{
		// Unity's bool check treats a destroyed instance as false, so a new copy can take over;
		// otherwise the newcomer removes itself.
		if(instance)
		{
			Destroy(this.gameObject);
			return;
        }
		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// GetKeyUp is true only in the frame the key is released, so holding the key does not
		// repeat the action.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// An open Deals screen takes priority over every other case, including settings and
			// the Store.
			if(FindObjectOfType<Deals>() != null)
			{
				if (FindObjectOfType<Deals>() != null)
				{
					FindObjectOfType<Deals>().BackFromDeals();
				}
				return;
			}

			// With the Store loaded and settings closed, Escape unloads the Store unless
			// DailyReward is also loaded, in which case the press is ignored; both paths return,
			// so nothing below runs.
			if (RALVENIXGameConstants.isStoreLoaded && !RALVENIXGameConstants.SettingsOpen)
			{
				if (!SceneManager.GetSceneByName("DailyReward").isLoaded)  // If DailyReward Scene is not loaded 
				{
					RALVENIXGameConstants.isStoreLoaded = false;
					SceneManager.UnloadSceneAsync("Store");
					return;
				}
				else
				{
					return;
				}
			}
            

			// Reached with the Store loaded only when settings are open; if DailyReward is loaded
			// as well, the press is ignored.
			if (RALVENIXGameConstants.isStoreLoaded && SceneManager.GetSceneByName("DailyReward").isLoaded)  // If DailyReward Scene is loaded 
			{
				return;
			}
			
			// Settings are closed ahead of any scene-specific handling, so the scene branches
			// below run only while SettingsOpen is false.
			if(RALVENIXGameConstants.SettingsOpen)
			{
				RALVENIXGameConstants.SettingsOpen = false;
				Settings.settings.GoBack();
			}
			else if(SceneManager.GetActiveScene().name == "ChapterSelect" && RALVENIXGameConstants.isStoreLoaded == false)
			{
                // Popups close one per press in this order. Only when none is open does Escape
                // leave for Intro, and gameState is set first so the loaded scene sees it.
                if (ChapterSelect._inst.permissionPopup.activeInHierarchy == true)
                {
					ChapterSelect._inst.RequestPermission();
				}
                else if (ChapterSelect._inst.chapterLockedPopup.activeInHierarchy == true)
                {
					ChapterSelect._inst.chapterLockedPopup.SetActive(false);
				}
				else if (ChapterSelect._inst.chapterUnlockedPopup.activeInHierarchy == true)
				{
					ChapterSelect._inst.chapterUnlockedPopup.SetActive(false);
				}
				else if (RALVENIXGameConstants.SettingsOpen)
				{
					RALVENIXGameConstants.SettingsOpen = false;
					Settings.settings.GoBack();
				}
				else
				{
					RALVENIXGameConstants.gameState = GameStates.INTRO;
					SceneManager.LoadScene("Intro");
				}
			}
			else if(SceneManager.GetActiveScene().name == "LevelSelectLicenseTest" && RALVENIXGameConstants.isStoreLoaded == false)
			{
				if (RALVENIXGameConstants.SettingsOpen)
				{
					RALVENIXGameConstants.SettingsOpen = false;
					Settings.settings.GoBack();
				}
				else if (RALVENIXGameConstants.DailyRewardOpen)
				{
					RALVENIXGameConstants.DailyRewardOpen = false;
					SceneManager.UnloadScene("DailyReward");
				}
				else
				{
					// With nothing layered on top, the level-select screen decides what going back
					// means.
					LevelSelect.instance.BackFunctionality();
				}
			}
			else if(SceneManager.GetActiveScene().name == "GameOver")
			{
				// This scans the loaded scenes directly, so a Store scene is closed even if
				// isStoreLoaded was never set. It unloads asynchronously and returns, leaving the
				// flag as it was.
				for (int i = 0; i < SceneManager.sceneCount; i++)
                {
					if (SceneManager.GetSceneAt(i).name == "Store") // If Store Scene is loaded 
					{
						SceneManager.UnloadSceneAsync("Store");
						return;
					}
                }

				// Checked in order: Store flag, daily reward, feedback panel, car-unlock popup,
				// and only then a return to level select.
				if (RALVENIXGameConstants.isStoreLoaded == true)
				{
					RALVENIXGameConstants.isStoreLoaded = false;
					SceneManager.UnloadScene("Store");
				}
				else if (RALVENIXGameConstants.DailyRewardOpen == true)
				{
					RALVENIXGameConstants.DailyRewardOpen = false;
					SceneManager.UnloadScene("DailyReward");
				}
				else if (GameOver._inst.FeedbackPanel.activeInHierarchy == true)
				{
					GameOver._inst.FeedbackPanel.SetActive(false);
				}
				else if (NewCarUnlocked.instance != null)
                {
					// While a NewCarUnlocked instance exists, Escape only clears its popup flag
					// and does not reach the level-select load below.
					if (NewCarUnlocked.instance.CarUnlockPopUpActive == true)
						NewCarUnlocked.instance.CarUnlockPopUpActive = false;
                }
				else
				{
					RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
					SceneManager.LoadScene("LevelSelectLicenseTest");
				}
			}
			else if(SceneManager.GetActiveScene().name == "Garage" && RALVENIXGameConstants.isStoreLoaded == false)
			{
                // Both Later methods are called whichever of the two popups is showing, so one
                // press dismisses either.
                if (BaseGarage._inst.CarLockedPopUp.activeInHierarchy == true || BaseGarage._inst.NotEnoughCoinsSlider.activeInHierarchy == true)
                {
					BaseGarage._inst.LaterCar();
					BaseGarage._inst.LaterColorSlider();
				}
				else if(RALVENIXGameConstants.GarageFromLevelSelect == true)
				{
					RALVENIXGameConstants.GarageFromLevelSelect = false;
					RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
					SceneManager.LoadScene("LevelSelectLicenseTest");
				}
                else if (RALVENIXGameConstants.GarageFromLevelEnd == true || RALVENIXGameConstants.GarageFromInterimScreen == true)
                {
					RALVENIXGameConstants.GarageFromLevelEnd = false;
					RALVENIXGameConstants.GarageFromInterimScreen = false;
					RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
                    // gameState is set to LEVEL_SELECT before the mode check. License and Academy
                    // both load the level select, while any other mode overwrites gameState with
                    // CHAPTER_SELECT and loads ChapterSelect.
                    if (RALVENIXGameConstants.GameMode == "License")
                    {
						SceneManager.LoadScene("LevelSelectLicenseTest");
                    }
					else if (RALVENIXGameConstants.GameMode == "Academy")
					{
						SceneManager.LoadScene("LevelSelectLicenseTest");
					}
					else
					{
						RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
						SceneManager.LoadScene("ChapterSelect");
					}
				}
				else
				{
					// Used when the Garage was opened from neither the level select, the level end
					// nor the interim screen.
					RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
					SceneManager.LoadScene("ChapterSelect");
				}
			}
			else if(SceneManager.GetActiveScene().name == "City" && GameManager.gameManager.currentGameState == GameManager.AllGameStates.INGAME)
			{
				// During gameplay the first press pauses, unless a LoadingScene object is present
				// or UIManager.ui is missing. IsEscapePause records that the pause came from
				// Escape, and a later press resumes through Pause.pause when it exists.
				if (!UIManager.IsEscapePause && UIManager.ui != null && FindObjectOfType<LoadingScene>() == null)
				{
					UIManager.ui._Pause();
					UIManager.IsEscapePause = true;
				}
				else if (Pause.pause != null)
				{
					Pause.pause.Resume();
				}

				Debug.Log("TimeScale: " + Time.timeScale);
			}
		}
	}

	void OnDestroy()
	{

	}
}
