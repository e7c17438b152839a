/*
 * Runs the level select screen. It keeps the coin label and a car-unlock marker current, and turns
 * a tapped level name into scene loads according to the game mode. In License mode a tap opens a
 * start popup whose buttons depend on whether the level's car is unlocked; buying deducts coins,
 * records the unlock, and then starts the level with that car. Academy and FreeDrive taps load
 * immediately. A shared index field carries the car found for a level to the buy and start
 * handlers, and StartSceneCo loads the City base scene before adding the level scene on top.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using Prime31;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelect : MonoBehaviour
{
    public Text coinBalance;
    public GameObject CarUnlockBlip;
    public Image CarOnGarageBtn;
    public Sprite[] carImages;

    /// <summary>
    /// Set only in License mode and read by LevelCarUnlockedPanelPopup, which starts the level
    /// after a purchase.
    /// </summary>
    string chosenLevelName;
	public GameObject noInternetPopup;
	public Text noInternetText;
	public GameObject levelStartPopup;
	public GameObject[] levelStartPopupButtons = new GameObject[3];
	public LevelStartDialoguePopup levelStartDialogue;
	public GameObject noCoinsPopup;
	public GameObject carPurchasedPopup;
	string currentLevelName;
	string currentLevelCode;

	/// <summary>
	/// Points at the instance whose Awake ran most recently.
	/// </summary>
	public static LevelSelect instance;
	/// <summary>
	/// These flags are static, so they keep their value across scene loads. Each first-tap
	/// analytics event therefore fires at most once per run, and only while SessionCounter is 1.
	/// </summary>
	public static bool isFirstLevelTapped = false;
	public static bool isFirstLevelStarted = false;


    void Awake()
    {
        instance = this;
		RALVENIXGameConstants.GarageFromFreeDrive = false;
    }

	/// <summary>
	/// The position is persisted with PlayerPrefsX under its own key. An unset key reads as (0,
	/// 20), and the setter saves PlayerPrefs to disk immediately.
	/// </summary>
	public static Vector2 LTContainerAnchoredPosition
	{
		get {return PlayerPrefsX.GetVector2("LTContainerAnchoredPosition", new Vector2(0,20));}
		
		set{PlayerPrefsX.SetVector2("LTContainerAnchoredPosition", value);
			PlayerPrefs.Save();}
	}
	public static Vector2 AContainerAnchoredPosition
	{
		get {return PlayerPrefsX.GetVector2("AContainerAnchoredPosition", new Vector2(0,20));}
		
		set{PlayerPrefsX.SetVector2("AContainerAnchoredPosition", value);
			PlayerPrefs.Save();}
	}

	void Start()
	{
		AudioManager.aud.Map ();
		coinBalance.text = ScoreManager.GetCoinBalance().ToString();

		noInternetText.text = RALVENIXGameConstants.Grace_plays_message;

		// If the Pause scene is still loaded it is removed. Time scale is set back to 1 in either
		// case, so a scale of 0 does not carry into this screen.
		if (GetLoadedSceneByName ("Pause"))
		{
			SceneManager.UnloadScene ("Pause");
			Time.timeScale = 1;
		}
		Time.timeScale = 1;
	}

	/// <summary>
	/// Checks only the scenes that are currently loaded, by exact name, and returns false when none
	/// matches.
	/// </summary>
	public bool GetLoadedSceneByName( string name )
	{	
		for ( int i= 0; i < SceneManager.sceneCount; i++ )
		{
            if ( SceneManager.GetSceneAt(i).name == name )
                return true;
		}

		return false;
	}

	private Sprite GetSpriteFromResources(String name)
	{
		Texture2D texture = Resources.Load(name) as Texture2D;
		// Pivot is the texture's centre, in normalized 0..1 coordinates.
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
	}

    /// <summary>
    /// Polls every frame, so coin changes made by scenes loaded on top of this one show up without
    /// needing an event.
    /// </summary>
    void Update()
    {
        coinBalance.text = ScoreManager.GetCoinBalance().ToString();
        if (RALVENIXGameConstants.CarUnlockBlip)
        {
            CarUnlockBlip.SetActive(true);
        }
        else
        {
            CarUnlockBlip.SetActive(false);
        }
    }

	/// <summary>
	/// Starts the License level stored in currentLevelName. CrazyCarName is indexed with
	/// startLevelNo - 1, so level 1 maps to entry 0, and an empty entry falls back to the Sedan.
	/// Until the tutorial is complete, the tutorial scene is added and told which level to start
	/// from. Otherwise the Loading scene is added and StartSceneCo loads the level.
	/// </summary>
	public void BeginCrazyTownLevel()
	{
		GAHelper.LogEvent ("start_level", "opening_coin_balance", ScoreManager.GetCoinBalance());
		RALVENIXGameConstants.DirectLevel_FromCarUnlock = currentLevelName;
		if (!string.IsNullOrEmpty (GameConstants.CrazyCarName [RALVENIXGameConstants.startLevelNo - 1])) {
			PlayerPrefs.SetString ("CurrentCar", GameConstants.CrazyCarName [RALVENIXGameConstants.startLevelNo - 1]);
		} else {
			PlayerPrefs.SetString ("CurrentCar", "Sedan");
		}

		RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
		GAHelper.LogEvent ("start_level", "chapter_name", "pm");
		GAHelper.LogEvent ("start_level", "Level", RALVENIXGameConstants.startLevelNo);
		GAHelper.LogEvent ("start_level", "source", "level_select");
		GAHelper.LogEvent ("start_level", "sequence", RALVENIXGameConstants.GameSequence);
		Debug.Log ("Sequence" + RALVENIXGameConstants.GameSequence);
		if (RALVENIXGameConstants.SessionCounter == 1 && !isFirstLevelStarted) {
			isFirstLevelStarted = true;
			GAHelper.LogEvent ("ftue", "tap_level_info", "");
		}
		if (!InGameHUD.tutorialCompleted) {
			CrazyTutorial.startingLevel = RALVENIXGameConstants.startLevelNo;
			SceneManager.LoadScene ("CrazyTutorial", LoadSceneMode.Additive);
		} else {
			SceneManager.LoadScene ("Loading", LoadSceneMode.Additive);
			StartCoroutine ("StartSceneCo", currentLevelName);
		}
	}

	/// <summary>
	/// Buys the car at index, which StartLevel or Click must set first. The car analytics events
	/// are sent before the balance check, so they are also logged for failed attempts. On success
	/// the price is subtracted from the stored balance and the car's unlock flag is set; otherwise
	/// the not-enough-coins popup opens.
	/// </summary>
	public void BuyCrazyVehicle()
	{
        GAHelper.LogEvent("car", "get", "get");
		GAHelper.LogEvent ("car", "car_name", CarProperties._instance.Cars[index]._CarName);
        GAHelper.LogEvent("car", "chapter_name", RALVENIXGameConstants.GameMode == "FreeDrive" ? "fd" : "pm");
		GAHelper.LogEvent ("car", "level", RALVENIXGameConstants.startLevelNo);
		GAHelper.LogEvent ("car", "source", "Level Select");
		GAHelper.LogEvent ("car", "session", RALVENIXGameConstants.SessionCounter);
		GAHelper.LogEvent ("car", "coin_used", CarProperties._instance.Cars[index].CoinValue);
		GAHelper.LogEvent ("car", "gameplays", RALVENIXGameConstants.gamesCompleted);
		if (ScoreManager.GetCoinBalance () >= CarProperties._instance.Cars[index].CoinValue)
        {
            GAHelper.UserProperty("unlock_car", index.ToString());
            GAHelper.LogEvent("car", "buy", "buy");

			Prime31.P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - CarProperties._instance.Cars[index].CoinValue);
			Prime31.P31Prefs.setBool("CarIsUnlock_" + CarProperties._instance.Cars[index]._CarName, true);
            carPurchasedPopup.SetActive (true);
			if (CarProperties._instance.Cars[index]._CarName == "Taxi")
			{
				GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_LicensedDriver);
			}

			// The flag ends true only when every car's unlock flag is set. The loop stops with
			// false at the first locked car, and with no cars at all the flag stays false.
			bool allCarUnlocked = false;
			for (int carCounter = 0; carCounter < CarProperties._instance.Cars.Length; carCounter++)
			{
				if(!Prime31.P31Prefs.getBool("CarIsUnlock_" + CarProperties._instance.Cars[carCounter]._CarName))
				{
					allCarUnlocked = false;
					break;
				}
				else
				{
					allCarUnlocked = true;
				}
			}
			if(allCarUnlocked)
			{
				GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_CrazyCollector);
			}
            GAHelper.LogEvent("spend_virtual_currency", "item_name", "vehicles");
            GAHelper.LogEvent("spend_virtual_currency", "virtual_currency_name", "coins");
            GAHelper.LogEvent("spend_virtual_currency", "value", CarProperties._instance.Cars[index].CoinValue);
        }
        else
        {
			GAHelper.LogEvent ("not_enough_coins", "chapter_name", "pm");
			GAHelper.LogEvent ("not_enough_coins", "source", "pm");
            noCoinsPopup.SetActive(true);
        }
	}

	public void StartLevel()
	{
		// Builds a level name from the typed number; for example, 12 becomes Level_1_12.
		string levelNo = inputLevelNo.text;
		levelNo = "Level_1_" + levelNo;
		StartLevel(levelNo);
	}

	public void StartLevel(string levelName)
	{

		// Splits a name into letters, digits, letters, digits. For Level_1_12, Alpha_1 is Level_,
		// Numeric_1 is 1, Alpha_2 is _, and Numeric_2 is 12. The last group is the level number
		// used below.
		Regex regexObj = new Regex(@"(?<Alpha_1>[a-zA-Z_]*)(?<Numeric_1>[0-9]*)(?<Alpha_2>[a-zA-Z_]*)(?<Numeric_2>[0-9]*)");
		
		Match matchResults = regexObj.Match(levelName);
		
		var alpha_1 = matchResults.Groups["Alpha_1"].Value;
		var numeric_1 = matchResults.Groups["Numeric_1"].Value;
		var alpha_2 = matchResults.Groups["Alpha_2"].Value;
		var numeric_2 = matchResults.Groups["Numeric_2"].Value;

		if (RALVENIXGameConstants.SessionCounter == 1 && !isFirstLevelTapped) {
			isFirstLevelTapped = true;
			GAHelper.LogEvent ("ftue", "tap_level_1", "");
		}
		// Each mode applies the same offline gate. Once gamesCompleted reaches Grace_plays, a
		// level starts only with a network connection; otherwise the no-internet popup shows and
		// the method returns.
		if (RALVENIXGameConstants.GameMode == "License") {
			if (RALVENIXGameConstants.gamesCompleted >= RALVENIXGameConstants.Grace_plays && Application.internetReachability == NetworkReachability.NotReachable) {
				noInternetPopup.SetActive (true);
				return;
			} 
			else {
				currentLevelCode = numeric_2;
				currentLevelName = levelName;
				chosenLevelName = levelName;
				// Convert.ToInt32 throws a FormatException on an empty string, so License level
				// names must end in digits.
				levelStartDialogue.ShowLevelText(Convert.ToInt32(currentLevelCode));
				levelStartPopup.SetActive (true);
				// All popup buttons are hidden first, and exactly one is shown below: entry 0 when
				// the level's car is unlocked, entry 1 when it is locked.
				foreach (GameObject buttonObjects in levelStartPopupButtons) {
					buttonObjects.SetActive (false);
				}
				// Finds the car that this level needs by name. With no match, as for a level with no
				// car, it is the first car, the Sedan, as BeginCrazyTownLevel falls back to it.
				index = 0;
				for (int carCounter = 0; carCounter < CarProperties._instance.Cars.Length; carCounter++)
				{
					if(CarProperties._instance.Cars[carCounter]._CarName == GameConstants.CrazyCarName[Convert.ToInt32(currentLevelCode)-1])
					{
						index = carCounter;
						break;
					}
				}
				RALVENIXGameConstants.startLevelNo = Convert.ToInt32(currentLevelCode);
				DynamicIcons.instance.ApplyCurrentIcons();
				// Counted once each time the popup opens. BackFunctionality calls
				// DecrementSequence when the popup is closed with back, which undoes this step.
				RALVENIXGameConstants.GameSequence++;
				if (Prime31.P31Prefs.getBool("CarIsUnlock_" + CarProperties._instance.Cars[index]._CarName))
                {
					levelStartPopupButtons[0].SetActive (true);
					GAHelper.LogEvent ("game_flow", "chapter_name", "pm");
					GAHelper.LogEvent ("game_flow", "sequence", RALVENIXGameConstants.GameSequence);
					Debug.Log ("Sequence" + RALVENIXGameConstants.GameSequence);
					GAHelper.LogEvent ("game_flow", "level", RALVENIXGameConstants.startLevelNo);
					GAHelper.LogEvent ("game_flow", "car_name", RALVENIXGameConstants.CurrentCar);
					Debug.Log ("Game Flow Car Name: " + RALVENIXGameConstants.CurrentCar);
					GAHelper.LogEvent ("game_flow", "car_state", "unlocked");
				} else {
					levelStartPopupButtons [1].SetActive (true);
					GAHelper.LogEvent ("game_flow", "chapter_name", "pm");
					GAHelper.LogEvent ("game_flow", "sequence", RALVENIXGameConstants.GameSequence);
					Debug.Log ("Sequence" + RALVENIXGameConstants.GameSequence);
					GAHelper.LogEvent ("game_flow", "level", RALVENIXGameConstants.startLevelNo);
					GAHelper.LogEvent ("game_flow", "car_state", "locked");
					GAHelper.LogEvent ("game_flow", "car_name", CarProperties._instance.Cars[index]._CarName);
					Debug.Log ("Game Flow Car Name: " + CarProperties._instance.Cars[index]._CarName);
				}
			} 
        } 
        else if (RALVENIXGameConstants.GameMode == "Academy")
        {
			// This is set before the offline gate, so startLevelNo changes even when the popup
			// blocks the start.
			RALVENIXGameConstants.startLevelNo = Convert.ToInt32 (numeric_2);
			if (RALVENIXGameConstants.gamesCompleted >= RALVENIXGameConstants.Grace_plays && Application.internetReachability == NetworkReachability.NotReachable)
			{
				noInternetPopup.SetActive(true);
				return;
			}
			else
			{
				// The Loading scene is added first. StartSceneCo then loads City and the level
				// after its 0.1 second wait.
				SceneManager.LoadScene ("Loading", LoadSceneMode.Additive);
				RALVENIXGameConstants.DirectLevel_FromCarUnlock = levelName;
				RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
				StartCoroutine ("StartSceneCo", levelName);
			}
        }
		else if (RALVENIXGameConstants.GameMode == "FreeDrive")
		{
			if (RALVENIXGameConstants.gamesCompleted >= RALVENIXGameConstants.Grace_plays && Application.internetReachability == NetworkReachability.NotReachable) {
				noInternetPopup.SetActive (true);
				return;
			} 
			else
			{
				GAHelper.LogEvent ("start_level", "chapter_name", "fd");
				GAHelper.LogEvent ("start_level", "opening_coin_balance", ScoreManager.GetCoinBalance());
				GAHelper.LogEvent ("game_flow", "chapter_name", "fd");
				GAHelper.LogEvent ("game_flow", "car_state", "unlocked");
				GAHelper.LogEvent ("game_flow", "car_name", RALVENIXGameConstants.CurrentCar);
				SceneManager.LoadScene ("Loading", LoadSceneMode.Additive);
				RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
                // Each FreeDrive start flips the stored Day or Dusk counter: a value of 2 becomes
                // 1, and any other value becomes 2. Both branches load City alone and then add the
                // free drive layer and StarSpawn on top.
                if (levelName == "Day")
                {
                    if (RALVENIXGameConstants.FreeDriveCurrentCityDay == 2)
                    {
                        RALVENIXGameConstants.FreeDriveCurrentCityDay = 1;
                        SceneManager.LoadScene("City");
                        SceneManager.LoadScene("Level_0_Freedrive", LoadSceneMode.Additive);
                        SceneManager.LoadScene("StarSpawn", LoadSceneMode.Additive);
                    }
                    else
                    {
                        RALVENIXGameConstants.FreeDriveCurrentCityDay = 2;
                        SceneManager.LoadScene("City");
                        SceneManager.LoadScene("Level_0_Freedrive", LoadSceneMode.Additive);
                        SceneManager.LoadScene("StarSpawn", LoadSceneMode.Additive);
                    }

                }
                else
                {
                    if (RALVENIXGameConstants.FreeDriveCurrentCityDusk == 2)
                    {
                        RALVENIXGameConstants.FreeDriveCurrentCityDusk = 1;
                        SceneManager.LoadScene("City");
                        SceneManager.LoadScene("Level_0_Freedrive", LoadSceneMode.Additive);
                        SceneManager.LoadScene("StarSpawn", LoadSceneMode.Additive);
                    }
                    else
                    {
                        RALVENIXGameConstants.FreeDriveCurrentCityDusk = 2;
                        SceneManager.LoadScene("City");
                        SceneManager.LoadScene("Level_0_Freedrive", LoadSceneMode.Additive);
                        SceneManager.LoadScene("StarSpawn", LoadSceneMode.Additive);
                    }
                }
            }
		}
	}
	public InputField inputLevelNo;
	/// <summary>
	/// Lets a UI button set the car index directly, for example before BuyCrazyVehicle is called.
	/// </summary>
	public void Click(int Index)
	{
		index = Index;
	}
	/// <summary>
	/// Shared car slot: written by StartLevel and Click, and read by BuyCrazyVehicle and
	/// LevelCarUnlockedPanelPopup.
	/// </summary>
	int index;
	IEnumerator StartSceneCo(string levelName)
	{
		// Random.Range with int bounds excludes the maximum, so daySelect is 0 or 1, an even pick
		// between _Day and _Dusk.
		int daySelect = UnityEngine.Random.Range (0, 2);
		yield return new WaitForSeconds (0.1f);
		string timeOfDay = string.Empty;

		if (RALVENIXGameConstants.GameMode == "License") {
			ChooseLicenseTestCityScene (RALVENIXGameConstants.startLevelNo);
		}
		if (RALVENIXGameConstants.GameMode == "Academy") {
			if (daySelect == 0) {
				timeOfDay = "_Day";
			} else {
				timeOfDay = "_Dusk";
			}

			ChooseAcademyCityScene (RALVENIXGameConstants.startLevelNo, timeOfDay);
		}
        // City has already been loaded in single mode, which replaces the current scene set, so
        // the level scene is added on top of it. Levels 40 and 42 also add the RailwayCrossing
        // scene.
        SceneManager.LoadScene(levelName, LoadSceneMode.Additive);
        if ((levelName == "Level_1_40") || (levelName == "Level_1_42"))
        {
            SceneManager.LoadScene("RailwayCrossing", LoadSceneMode.Additive);
        }
		
	}

	/// <summary>
	/// Every level number, listed or not, loads the same City scene.
	/// </summary>
	void ChooseLicenseTestCityScene(int lvlNum)
	{
		switch (lvlNum)
		{
		case 1:
		case 4:
		case 6:
		case 16:
		case 18:
		case 22:
		case 23:
		case 24:
		case 25:
            SceneManager.LoadScene("City");
			break;
		case 2:
		case 3:
		case 5:
		case 8:
		case 13:
		case 19:
		case 20:
		case 21:
            SceneManager.LoadScene("City");
			break;

		default:
            SceneManager.LoadScene("City");
			break;

		}
	}

	/// <summary>
	/// Loads City for any level number and time-of-day suffix.
	/// </summary>
	void ChooseAcademyCityScene(int lvlNum, string condition)
	{
        SceneManager.LoadScene("City");
    }

	/// <summary>
	/// Called after a purchase. It starts chosenLevelName, which StartLevel stored, with the car at
	/// index.
	/// </summary>
	public void LevelCarUnlockedPanelPopup()
	{
		// The level is driven with the car just bought for it.
		PlayerPrefs.SetString ("CurrentCar", CarProperties._instance.Cars[index]._CarName);
		SceneManager.LoadScene ("Loading", LoadSceneMode.Additive);
		RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
		StartCoroutine ("StartSceneCo", chosenLevelName);
	}

	public void CarLockPopupClose()
	{
		GAHelper.LogEvent ("not_enough_coins", "later_close", 1);
	}

	/// <summary>
	/// num is handed to the store as the panel to show; a value of 0 also records the
	/// not-enough-coins buy path.
	/// </summary>
	public void OpenStore(int num)
    {
		if (num == 0) {
			GAHelper.LogEvent ("not_enough_coins", "buy_coins", 1);
		}
		GAHelper.LogEvent ("open_store", "source", "level_select");
        GAHelper.LogRichEvent ("Open Store");
		RALVENIXGameConstants.gameState = GameStates.STORE;
		Store.storePanelActiveNum = num;
		SceneManager.LoadScene("Store", LoadSceneMode.Additive);
    }

	public void BackButton()
	{
		RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
		SceneManager.LoadScene("ChapterSelect");
	}

    /// <summary>
    /// Closes the topmost open popup in a fixed priority order, one per call, and leaves the scene
    /// only when no popup is open. Closing the purchase popup starts the level, and closing the
    /// start popup undoes the GameSequence step that StartLevel added.
    /// </summary>
    public void BackFunctionality()
    {
        if (noInternetPopup.activeSelf)
        {
            noInternetPopup.SetActive(false);
        }
        else if (noCoinsPopup.activeSelf)
        {
            noCoinsPopup.SetActive(false);
        }
        else if (carPurchasedPopup.activeSelf)
        {
            carPurchasedPopup.SetActive(false);
            BeginCrazyTownLevel();
        }
        else if (levelStartPopup.activeSelf)
        {
            DecrementSequence();
            levelStartPopup.SetActive(false);
        }
        else
        {
            BackButton();
        }
    }

	public void DecrementSequence()
	{
		RALVENIXGameConstants.GameSequence--;
	}

	/// <summary>
	/// Marks the garage as opened from here, then replaces this scene with the Garage scene.
	/// </summary>
	public void GarageBtn()
    {
		print("OPEN GARAGE************");
		RALVENIXGameConstants.GarageFromLevelSelect = true;
        SceneManager.LoadScene("Garage");
    }

    public void SettingsBtn()
    {
        SceneManager.LoadScene("Settings", LoadSceneMode.Additive);
    }
}
