/*
 * Runs the screen shown after a level ends. Start counts the finished game and grants achievements
 * at set totals, then syncs the per-car "popup shown" flags and sets the daily-reward indicators.
 * It then chooses between a chapter-unlock popup and a car-unlock popup, and sets up the stars,
 * rate-us panel and character dialogue. Most state lives in static RALVENIXGameConstants members
 * and PlayerPrefs, so counters such as the rate-us count, combo upsell counter and garage car
 * counter carry over from one visit to the next. The public methods are button handlers that load
 * other scenes. The chapter handlers read chapterToUnlock, which only ShowChapterUnlockPopup sets
 * during Start.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using Prime31;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using Prime31.ZestKit;
using NiobiumStudios;
using UnityEngine.Events;
public class InterimScreen : MonoBehaviour
{
    /// <summary>
    /// Holds one flag per entry in CarProperties._instance.Cars, filled in Start.
    /// ShowCarUnlockPoupup indexes it with the same car index, so Start must fill it before that
    /// method runs.
    /// </summary>
    public List<bool> _CarPopUpshown = new List<bool>();
    [Header("Gameobjects")]
    public Transform carSpawnPoint;
    public GameObject[] star;
    public GameObject carCamera;
    public GameObject carUnlockBlip;
    public GameObject dailyRewardButton;
    public GameObject dailyRewardBlip;
    [Header("UI")]
    public Text coinBalanceText;
    public Text captionText;
    public Text characterInterimText;
    [Header("Sprites")]
    public Sprite StarON;
    public Sprite StarOff;
    public Sprite academyModeSprite;
    public Sprite freeDriveModeSprite;
    /// <summary>
    /// Set to true when the rate-us panel is shown. Nothing in this class sets it back to false,
    /// and being static it outlives this screen.
    /// </summary>
    public static bool showingApprater = false;
    int priceRange;
    int nearestCarAvailableNum;
    int randomCarAvailableNum;
    bool carAvailableWithinRange;
    int coinsRequiredToUnlockCar;
    /// <summary>
    /// Static, so the value set by OpenGarage is still there after the Garage scene replaces this
    /// one.
    /// </summary>
    public static bool comingFromInterimScreenPopup;
    /// <summary>
    /// Assigned in Start, so it refers to the most recently started interim screen.
    /// </summary>
    public static InterimScreen instance;
    /// <summary>
    /// Only ShowChapterUnlockPopup assigns this, and only the value 3. With the default 0,
    /// OpenLevelSelect goes to free drive, while UnlockChapter and ChapterUnlockedOpenChapter do
    /// nothing.
    /// </summary>
    private int chapterToUnlock;
    public GameObject mainCamera;
    public GameObject RateUsPanel;
    /// <summary>
    /// Reads 2 when the key was never saved, and the setter saves right away. Start only acts when
    /// the value is 3.
    /// </summary>
    static int InterimOption { get { return PlayerPrefs.GetInt("InterimOption", 2); } 
        set { PlayerPrefs.SetInt("InterimOption", value); PlayerPrefs.Save(); } }
    /// <summary>
    /// Holds the value taken from the combo upsell order table. ShowComboUpsellPopup compares it
    /// with 0 and 4 to decide whether to skip a slot.
    /// </summary>
    int popupNum;
    void Start()
    {
        instance = this;
        priceRange = RALVENIXGameConstants.InterimScreenCarPriceRange;
        Debug.Log("Interim screen price range: " + RALVENIXGameConstants.InterimScreenCarPriceRange);
        // The count goes up before the checks, so the first visit sees 1. The checks test
        // equality, so each achievement call happens only on the visit where the count reaches
        // that exact value.
        RALVENIXGameConstants.gamesCompleted++;
        if (RALVENIXGameConstants.gamesCompleted == 1)
        {
            GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_DrivingHero);

            if (RALVENIXGameConstants.GameMode == "License")
            {
                GAHelper.LogEvent("ftue", "end_level_1", string.Empty);
            }
        }
        else if (RALVENIXGameConstants.gamesCompleted == 25)
        {
            GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_TheCharmer);
        }
        else if (RALVENIXGameConstants.gamesCompleted == 50)
        {
            GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_MostWanted);
        }
        // Without the combo purchase, the saved flags are copied as they are. With it, every flag
        // is forced to true, and because ShowCarUnlockPoupup needs an unshown car, no car-unlock
        // popup can appear.
        if (!RALVENIXGameConstants.ComboPurchased)
        {
            for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
            {
                _CarPopUpshown.Add(RALVENIXGameConstants.isCarUnlockPopUpShown[i]);
            }
        }
        else
        {
            for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
            {
                RALVENIXGameConstants.isCarUnlockPopUpShown[i] = true;
                _CarPopUpshown.Add(RALVENIXGameConstants.isCarUnlockPopUpShown[i]);
            }
        }

        //Handle Daily Rewards
        DailyRewardsInterface.interimScreenCameraEvent.AddListener (HandleDailyRewardsClaim);
		// The reward button stays only while the stored day is below 30 and the device is online.
		// In that case the blip mirrors reward availability; otherwise the whole button is hidden
		// and the blip state is left alone.
		if (PlayerPrefs.GetInt("currentDay") < 30 && Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (RALVENIXGameConstants.isRewardAvailable)
			{
				dailyRewardBlip.SetActive(true);
			}
			else
			{
				dailyRewardBlip.SetActive(false);
			}
		}
		else
		{
			dailyRewardButton.SetActive(false);
		}


        coinBalanceText.text = ScoreManager.GetCoinBalance().ToString();
        // The chapter popup takes priority. When ShouldShowChapterUnlockPopup is true, the
        // car-unlock check is skipped for this visit, even if ShowChapterUnlockPopup then shows
        // nothing.
        if (ShouldShowChapterUnlockPopup())
        {
            ShowChapterUnlockPopup();
        }
        else
        {
            ShowCarUnlockPoupup();
        }
        if (RALVENIXGameConstants.CarUnlockBlip)
        {
            carUnlockBlip.SetActive(true);
        }
        else
        {
            carUnlockBlip.SetActive(false);
        }


        if (!CheckCarAvailableWithinRange())
        {
            if (InterimOption == 3)
            {
                IsRandomCarAvailable();
            }
        }

        SetStars();
		// CheckForRateUsPopup and ShouldShowRateUsPopup both change RateUsPopupCount, so their
		// order matters. For example, with a count of 2 and no panel shown, ShouldShowRateUsPopup
		// raises it to 3, resets it to 0 and returns true, which skips the notification step
		// unless RateUsDone is set.
		CheckForRateUsPopup();
        if (!ShouldShowRateUsPopup() || RALVENIXGameConstants.RateUsDone)
        {
			// Notifications are enabled only after at least four games, on a won level, and while
			// PNSActivated is 0.
			if (RALVENIXGameConstants.gamesCompleted >= 4 && RALVENIXGameConstants.Level_win_lose && PNSManager.PNSActivated == 0)
            {
                PNSManager.instance.EnablePNSScript();
            }
        }
        // startLevelNo is used as a one-based index, so level 1 reads element 0 of the dialogue
        // array. It must be between 1 and the array length.
        DisplayCharacterInterimText(RALVENIXGameConstants.startLevelNo);

        // Removes the entry keyed by the level just played from LevelPositions.
        RALVENIXGameConstants.LevelPositions.Remove(RALVENIXGameConstants.startLevelNo);

        DynamicIcons.instance.ApplyCurrentIcons();

        AudioManager.aud.LevelWin();

        GAHelper.LogEvent("interim_screen", "chapter_name", "pm");
        GAHelper.LogEvent("interim_screen", "level", GameManager.gameManager.thisLevelNumber);
        GAHelper.LogEvent("interim_screen", "stars", RALVENIXGameConstants.currentStarCount);
    }

	/// <summary>
	/// Acts only while the count is 3 or less. The day number picks a case: day 1 needs a star
	/// count of at least 3, while days 2 and 3 need at least 1. Each day's panel appears at most
	/// once because of its shown flag, and each showing adds one to the count.
	/// </summary>
	void CheckForRateUsPopup()
	{
		Debug.Log ("RateUsCount: " + RALVENIXGameConstants.RateUsPopupCount);
		if(RALVENIXGameConstants.RateUsPopupCount <= 3)
		{
			Debug.Log ("ReturnDays " + DateMaster.instance.returnDays());
			// The int cast picks the case. Any value other than 1, 2 or 3 falls to the default
			// case and shows nothing.
			switch ((int)DateMaster.instance.returnDays ()) 
            {
            case 1:
	            Debug.Log ("RateUsCountDay: " + RALVENIXGameConstants.RateUs_3_StarCountDay_1);
	            if (RALVENIXGameConstants.RateUs_3_StarCountDay_1 >= 3 && !RALVENIXGameConstants.RateUs_3_StarPopupShownDay_1)
				{
					RateUsPanel.SetActive (true);
		            showingApprater = true;
					RALVENIXGameConstants.RateUs_3_StarPopupShownDay_1 = true;
					RALVENIXGameConstants.RateUsPopupCount++;
				}
                break;
	
            case 2:
	            Debug.Log ("RateUsCountDay: " + RALVENIXGameConstants.RateUs_3_StarCountDay_2);
	            if (RALVENIXGameConstants.RateUs_3_StarCountDay_2 >= 1 && !RALVENIXGameConstants.RateUs_3_StarPopupShownDay_2) 
				{
					RateUsPanel.SetActive (true);
		            showingApprater = true;
					RALVENIXGameConstants.RateUs_3_StarPopupShownDay_2 = true;
					RALVENIXGameConstants.RateUsPopupCount++;
				}
                break;

            case 3:
	            Debug.Log ("RateUsCountDay: " + RALVENIXGameConstants.RateUs_3_StarCountDay_3);
	            if (RALVENIXGameConstants.RateUs_3_StarCountDay_3 >= 1 && !RALVENIXGameConstants.RateUs_3_StarPopupShownDay_3)
				{
					RateUsPanel.SetActive (true);
		            showingApprater = true;
					RALVENIXGameConstants.RateUs_3_StarPopupShownDay_3 = true;
					RALVENIXGameConstants.RateUsPopupCount++;
				}
                break;
			
            default:
			break;
			}
			Debug.Log ("RateUsCount2: " + RALVENIXGameConstants.RateUsPopupCount);
			// For example, a count of 2 becomes 3 when a panel shows and is then reset to 0 here.
			if(RALVENIXGameConstants.RateUsPopupCount >= 3)
			{
				RALVENIXGameConstants.RateUsPopupCount = 0;
			}
			Debug.Log ("RateUsCount3: " + RALVENIXGameConstants.RateUsPopupCount);
		}
	}

	/// <summary>
	/// The panel closes in either branch. RateUsDone is set only when the link is opened online, so
	/// after an offline tap the player can still be asked on later screens.
	/// </summary>
	public void RateUsNow()
	{
		RateUsPanel.SetActive (false);
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{
			Application.OpenURL (RALVENIXGameConstants.RateUsLink);
			RALVENIXGameConstants.RateUsDone = true;
		} 
		else 
		{
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}

	}

    void DisplayCharacterInterimText(int lvl)
    {
        characterInterimText.text = GameConstants.CrazyCharacterDialogue3[lvl - 1];
    }

    /// <summary>
    /// Each call adds one to the shared count and returns true on every call that brings it to 3,
    /// resetting it to 0. For example, counts 0 and 1 give false, while a count of 2 gives true and
    /// leaves 0.
    /// </summary>
    bool ShouldShowRateUsPopup()
    {
        RALVENIXGameConstants.RateUsPopupCount++;
        if (RALVENIXGameConstants.RateUsPopupCount >= 3)
        {
            RALVENIXGameConstants.RateUsPopupCount = 0;
            return true;
        }
        return false;

    }

    /// <summary>
    /// Runs only after a won level. The first pass finds highestPrice, and the second picks the
    /// first car in array order that is locked, not the current car, coin-only, has a non-zero
    /// price, is affordable, is unshown and costs exactly highestPrice. Because the first pass
    /// ignores lock state, highestPrice can belong to an unlocked car, in which case no car
    /// matches. When nothing qualifies, highestPrice stays 0 and the non-zero price rule means no
    /// popup appears.
    /// </summary>
    void ShowCarUnlockPoupup()
    {
        if (RALVENIXGameConstants.Level_win_lose)
        {
            int highestPrice = 0;

            for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
            {
                // First pass finds the highest coin price among cars the player can afford and has
                // not yet been shown. For example, balance 5000 with unshown cars at 2000 and 4500
                // gives highestPrice 4500; if none qualify, highestPrice stays 0.
                if (ScoreManager.GetCoinBalance() >=  CarProperties._instance.Cars[i].CoinValue && !_CarPopUpshown[i] && CarProperties._instance.Cars[i].CoinValue >= highestPrice)
                {
                    highestPrice = CarProperties._instance.Cars[i].CoinValue;
                }
            }

            for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
            {
                if (!CarProperties._instance.Cars[i]._IsCarUnlocked && PlayerPrefs.GetString("CurrentCar") != CarProperties._instance.Cars[i]._CarName)
                {
                    if (CarProperties._instance.Cars[i]._UnlockByCoin && !CarProperties._instance.Cars[i]._UnlockByIAP && CarProperties._instance.Cars[i].CoinValue != 0)
                    {

                        if (ScoreManager.GetCoinBalance() >= CarProperties._instance.Cars[i].CoinValue && !_CarPopUpshown[i] && CarProperties._instance.Cars[i].CoinValue == highestPrice)
                        {
                            // The popup number is stored before the additive load, and the car
                            // camera is turned off while the CarUnlocked scene is open.
                            RALVENIXGameConstants.CarUnlockPopUpNumber = CarProperties._instance.Cars[i]._CarNumbInGarage;
                            carCamera.SetActive(false);
                            SceneManager.LoadScene("CarUnlocked", LoadSceneMode.Additive);
                            break;
                        }

                    }
                    else if (CarProperties._instance.Cars[i]._UnlockByCoin && CarProperties._instance.Cars[i]._UnlockByIAP && CarProperties._instance.Cars[i].CoinValue == highestPrice)
                    {
                        if (ScoreManager.GetCoinBalance() >= CarProperties._instance.Cars[i].CoinValue && !_CarPopUpshown[i])
                        {
                            break;
                        }
                    }
                }
            }
            // Every car affordable at the current balance is saved as shown, and cars already shown
            // stay shown, so each affordable car is counted at most once across later visits.
            bool[] popUpShown = new bool[CarProperties._instance.Cars.Length];
            for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
            {
                if (_CarPopUpshown[i] || ScoreManager.GetCoinBalance() >= CarProperties._instance.Cars[i].CoinValue)
                {
                    popUpShown[i] = true;
                }
            }
            PlayerPrefsX.SetBoolArray("isCarUnlockPopUpShown", popUpShown);
        }
    }

    /// <summary>
    /// Pairs with the AddListener call in Start. The event is reached through the type, so without
    /// this removal it would keep calling HandleDailyRewardsClaim on a disabled or destroyed
    /// screen.
    /// </summary>
    void OnDisable ()
	{

		DailyRewardsInterface.interimScreenCameraEvent.RemoveListener (HandleDailyRewardsClaim);

	}

    bool CheckCarAvailableWithinRange()
    {
        return false;
    }
    void ShowCarWithinRangePopup()
    {
        string carName = string.Empty;
        carName = CarProperties._instance.Cars[nearestCarAvailableNum]._CarName.ToString();
        GameObject tempCar = Instantiate(Resources.Load("CarsPrefab/" + carName), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;
        tempCar.transform.FindChild("Interior").gameObject.SetActive(false);
        tempCar.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        SetCamera(carName);
        if (carName == "AecRm1954")
        { BaseGarage.currentVehicleType = BaseGarage.vehicleType.bus; }
        else { BaseGarage.currentVehicleType = BaseGarage.vehicleType.car; }
        RALVENIXGameConstants.Last_Current_Index = nearestCarAvailableNum;
        captionText.text = "Good Job!";
    }
    /// <summary>
    /// The bus model gets its own camera position and a wider field of view (65) than every other
    /// car (40).
    /// </summary>
    void SetCamera(string carName)
    {
        if (carName == "AecRm1954")
        {
            carCamera.transform.position = new Vector3(96.7f, 104.1f, 107.86f);
            carCamera.GetComponent<Camera>().fieldOfView = 65f;
        }
        else
        {
            carCamera.transform.position = new Vector3(97.88f, 103.26f, 107.89f);
            carCamera.GetComponent<Camera>().fieldOfView = 40f;
        }
    }
    /// <summary>
    /// Maps the rotating counter through the order table. Slot 0 is skipped when no-ads is owned,
    /// and slot 4 is skipped when the combo is owned. Each skip moves the counter on and reads the
    /// table again, with at most two skips per block. Afterwards the chosen slot is applied and the
    /// counter moves on again, so the next visit starts at the following slot.
    /// </summary>
    void ShowComboUpsellPopup()
    {
        Debug.Log("InterimScreenComboUpsellCounter " + RALVENIXGameConstants.InterimScreenComboUpsellCounter);

        popupNum = RALVENIXGameConstants.GetintermScreenComboUpsellOrder(RALVENIXGameConstants.InterimScreenComboUpsellCounter);
        if (popupNum == 0)
        {
            if (RALVENIXGameConstants.NoAdsPurchased)
            {
                IncrementComboCounter();
                popupNum = RALVENIXGameConstants.GetintermScreenComboUpsellOrder(RALVENIXGameConstants.InterimScreenComboUpsellCounter);
                if (popupNum == 4)
                {
                    if (RALVENIXGameConstants.ComboPurchased)
                    {
                        IncrementComboCounter();
                        popupNum = RALVENIXGameConstants.GetintermScreenComboUpsellOrder(RALVENIXGameConstants.InterimScreenComboUpsellCounter);
                    }
                }
            }
        }

        if (popupNum == 4)
        {
            if (RALVENIXGameConstants.ComboPurchased)
            {
                IncrementComboCounter();
                popupNum = RALVENIXGameConstants.GetintermScreenComboUpsellOrder(RALVENIXGameConstants.InterimScreenComboUpsellCounter);
                if (popupNum == 0)
                {
                    if (RALVENIXGameConstants.NoAdsPurchased)
                    {
                        IncrementComboCounter();
                        popupNum = RALVENIXGameConstants.GetintermScreenComboUpsellOrder(RALVENIXGameConstants.InterimScreenComboUpsellCounter);
                    }
                }
            }
        }
       
        SetComboTexts(popupNum);
        IncrementComboCounter();
    }
    /// <summary>
    /// The counter cycles from 0 to 4: a value of 4 becomes 5 here and is wrapped back to 0.
    /// </summary>
    void IncrementComboCounter()
    {
        RALVENIXGameConstants.InterimScreenComboUpsellCounter++;
        if (RALVENIXGameConstants.InterimScreenComboUpsellCounter > 4)
        {
            RALVENIXGameConstants.InterimScreenComboUpsellCounter = 0;
        }
    }
    void SetComboTexts(int num)
    {
    }

    /// <summary>
    /// Counts cars that are locked and sold by IAP, and returns true when there is at least one.
    /// </summary>
    bool IsRandomCarAvailable()
    {

        int carAvailable = 0;
        for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
        {
            if (!CarProperties._instance.Cars[i]._IsCarUnlocked && CarProperties._instance.Cars[i]._UnlockByIAP)
            {
                carAvailable++;
            }
        }
        if (carAvailable > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Sorts the cars by garage number, then walks order slots from the saved counter up to 11.
    /// Each slot gives a one-based position in the sorted list. The first slot holding a locked IAP
    /// car is spawned and the counter moves past it. Slots that don't qualify still advance the
    /// counter, and once it reaches 11 the first locked IAP car in garage order is spawned instead
    /// and the counter restarts at 0. For example, with a counter of 3, slot 3 holds an unlocked
    /// car, so the counter becomes 4; slot 4 holds a locked IAP car, so it is spawned and the
    /// counter becomes 5.
    /// </summary>
    void ShowRandomGarageCars()
    {
        List<_CarProperties> cars = new List<_CarProperties>();
        for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
        {
            cars.Add(CarProperties._instance.Cars[i]);
        }

        cars = cars.OrderBy(x => x._CarNumbInGarage).ToList();
        for (int i = RALVENIXGameConstants.InterimScreenGarageCarCounter; i < 12; i++)
        {
            int step = RALVENIXGameConstants.GetInterimScreenGarageOrder(i);
            if (!cars[step - 1]._IsCarUnlocked && cars[step - 1]._UnlockByIAP)
            {
                string carName = string.Empty;
                carName = cars[step - 1]._CarName.ToString();
                InstantiateCar(carName);
                RALVENIXGameConstants.Last_Current_Index = step - 1;
                RALVENIXGameConstants.InterimScreenGarageCarCounter++;
                if (RALVENIXGameConstants.InterimScreenGarageCarCounter > 11)
                {
                    RALVENIXGameConstants.InterimScreenGarageCarCounter = 0;
                }
                break;
            }
            else
            {
                RALVENIXGameConstants.InterimScreenGarageCarCounter++;
                if (RALVENIXGameConstants.InterimScreenGarageCarCounter >= 11)
                {
                    for (int j = 0; j < cars.Count; j++)
                    {
                        if (!cars[j]._IsCarUnlocked && cars[j]._UnlockByIAP)
                        {
                            InstantiateCar(cars[j]._CarName);
                            RALVENIXGameConstants.InterimScreenGarageCarCounter = 0;
                            RALVENIXGameConstants.Last_Current_Index = cars[j]._CarNumbInGarage;
                            return;
                        }
                    }

                }
            }

        }
    }
    /// <summary>
    /// Loads the prefab named carName from Resources under "CarsPrefab". The prefab must exist and
    /// have a child named "Interior", or the later calls on tempCar fail. The car is shown at 0.3
    /// scale with its interior hidden, and the camera is set for a bus or a car.
    /// </summary>
    void InstantiateCar(string carName)
    {
        GameObject tempCar = Instantiate(Resources.Load("CarsPrefab/" + carName), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;
      
        if (carName == "AecRm1954")
        { BaseGarage.currentVehicleType = BaseGarage.vehicleType.bus; }
        else { BaseGarage.currentVehicleType = BaseGarage.vehicleType.car; }

        captionText.text = "Good Job!";

        GetCarPrice(carName);
        tempCar.transform.FindChild("Interior").gameObject.SetActive(false);
        tempCar.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        SetCamera(carName);
    }
    /// <summary>
    /// Maps a car name to its IAP price constant. Any name not listed returns an empty string.
    /// </summary>
    string GetCarPrice(string name)
    {
        switch (name)
        {
            case "AecRm1954": return RALVENIXGameConstants.AecRm1954_IAP;

            case "Aston_Martin_DB5": return RALVENIXGameConstants.Aston_Martin_DB5_IAP;

            case "Bmw_PoliceCar": return RALVENIXGameConstants.Bmw_PoliceCar_IAP;

            case "Dodge_Charger": return RALVENIXGameConstants.Dodge_Charger_IAP;

            case "GMC_Yukov": return RALVENIXGameConstants.GMC_Yukov_IAP;

            case "Jaguar_XJ_220": return RALVENIXGameConstants.Jaguar_XJ_220_IAP;

            case "Jeep_Compass": return RALVENIXGameConstants.Jeep_Compass_IAP;

            case "Lamborghini_PoliceCar": return RALVENIXGameConstants.Lamborghini_PoliceCar_IAP;

            case "London_Taxi": return RALVENIXGameConstants.London_Taxi_IAP;

            case "Mclaren_MP4": return RALVENIXGameConstants.Mclaren_MP4_IAP;

            case "Nissan_GTR": return RALVENIXGameConstants.Nissan_GTR_IAP;

            case "Rolls_Royce": return RALVENIXGameConstants.Rolls_Royce_IAP;
            default: return string.Empty;
        }
    }
    /// <summary>
    /// Taps in the first three seconds after the scene loads are ignored. The static flags are set
    /// before the load so the Garage scene starts with them already set.
    /// </summary>
    public void OpenGarage(bool comingFromPopup)
    {
        if (Time.timeSinceLevelLoad > 3f)
        {
            comingFromInterimScreenPopup = comingFromPopup;
            RALVENIXGameConstants.GarageFromInterimScreen = true;
            SceneManager.LoadScene("Garage");
        }
    }
    /// <summary>
    /// Loads the store additively, so this screen stays loaded beneath it.
    /// </summary>
    public void OpenStore()
    {
        GAHelper.LogEvent("open_store", "source", "interim_screen");
        SceneManager.LoadScene("Store", LoadSceneMode.Additive);
    }
    public void LogStoreIAPUpsellEvent()
    {
    }
    public void LogCarWithinRangeEvent()
    {
    }
    public void LogRandomCarUpsellEvent()
    {
    }
    public void ShowEndScreen()
    {
        GAHelper.LogEvent("interim_screen", "action", "collect fare");
        SceneManager.LoadScene("GameOver");
    }
    /// <summary>
    /// All three star objects are shown only on a win. The sprite blocks apply in order and the
    /// last matching one wins: a count of 2 passes the first two blocks and gives on, on, off. A
    /// count of 0 leaves the sprites as they were in the scene. TotalStarCount gains the current
    /// count once per call whether the level was won or lost.
    /// </summary>
    void SetStars()
    {
        if (RALVENIXGameConstants.Level_win_lose)
        {
            star[0].SetActive(true);
            star[1].SetActive(true);
            star[2].SetActive(true);
        }
        else
        {
            star[0].SetActive(false);
            star[1].SetActive(false);
            star[2].SetActive(false);
        }

        if (RALVENIXGameConstants.currentStarCount >= 1)
        {
            star[0].GetComponent<Image>().sprite = StarON;
            star[1].GetComponent<Image>().sprite = StarOff;
            star[2].GetComponent<Image>().sprite = StarOff;
        }
        if (RALVENIXGameConstants.currentStarCount >= 2)
        {
            star[0].GetComponent<Image>().sprite = StarON;
            star[1].GetComponent<Image>().sprite = StarON;
            star[2].GetComponent<Image>().sprite = StarOff;
        }
        if (RALVENIXGameConstants.currentStarCount >= 3)
        {
            star[0].GetComponent<Image>().sprite = StarON;
            star[1].GetComponent<Image>().sprite = StarON;
            star[2].GetComponent<Image>().sprite = StarON;
        }
        RALVENIXGameConstants.TotalStarCount = RALVENIXGameConstants.TotalStarCount + RALVENIXGameConstants.currentStarCount;
    }
    /// <summary>
    /// Uses the same three-second guard as OpenGarage. When online it only turns the car camera
    /// off; when offline it shows an alert.
    /// </summary>
    public void FeedbackButton()
    {
        if (Time.timeSinceLevelLoad > 3f)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                carCamera.SetActive(false);
            }
            else
            {
                EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
            }
        }
    }
    /// <summary>
    /// When no DailyRewardsInterface exists, the reward scene is loaded additively. Otherwise the
    /// existing instance's canvas is shown again. Both paths set ShowingDailyRewardsFromFreeGift.
    /// </summary>
    public void DailyRewardButton()
    {
        RALVENIXGameConstants.isRewardedScreenOpen = true;
        if (FindObjectOfType<DailyRewardsInterface>() == null)
        {
            RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;
            GAHelper.LogEvent("select_daily_rewards", "source", "interim_screen");
            SceneManager.LoadScene("DailyReward", LoadSceneMode.Additive);
        }
        else
        {
            FindObjectOfType<DailyRewardsInterface>().canvas.gameObject.SetActive(true);
            RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;
        }
    }
    /// <summary>
    /// Each branch needs a balance strictly above that chapter's cost, its popup not yet shown, and
    /// the mode still locked. A balance exactly equal to the cost gives false.
    /// </summary>
    private bool ShouldShowChapterUnlockPopup()
    {
        if ((ScoreManager.GetCoinBalance() > RALVENIXGameConstants.UnlockAcademy_Coins && !RALVENIXGameConstants.AcademyChapterUnlockPopupShown && RALVENIXGameConstants.IsAcademyModeUnlocked == 0) ||
            (ScoreManager.GetCoinBalance() > RALVENIXGameConstants.UnlockFreeDrive_Coins && !RALVENIXGameConstants.FreeDriveUnlockPopupShown && RALVENIXGameConstants.IsFreeDriveModeUnlocked == 0))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Only the free-drive case is handled, and only when TotalStarCount meets the required star
    /// count. Otherwise nothing is shown and chapterToUnlock stays 0.
    /// </summary>
    private void ShowChapterUnlockPopup()
    {
        if (RALVENIXGameConstants.TotalStarCount >= RALVENIXGameConstants.FreeDriveUnlockStarCount)
        {
            RALVENIXGameConstants.FreeDriveUnlockPopupShown = true;
            chapterToUnlock = 3;
            carCamera.SetActive(false);
        }
    }

    /// <summary>
    /// Restores the car camera that ShowChapterUnlockPopup turned off.
    /// </summary>
    public void CloseChapterUnlockPopup()
    {
        carCamera.SetActive(true);
    }

    /// <summary>
    /// A value of 2 opens Academy; any other value, including the default 0, opens free drive.
    /// </summary>
    public void OpenLevelSelect()
    {
        RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;

        if (chapterToUnlock == 2)
        {
            RALVENIXGameConstants.GameMode = "Academy";
            SceneManager.LoadScene("LevelSelect");
        }
        else
        {
            RALVENIXGameConstants.GameMode = "FreeDrive";
            SceneManager.LoadScene("LevelSelectFreeDrive");
        }
    }

    /// <summary>
    /// This only ever hides the blip once the reward is gone; showing it again is left to Start.
    /// </summary>
    void Update()
	{
		//Handle Reward Blip
		if (!RALVENIXGameConstants.isRewardAvailable)
		{
			dailyRewardBlip.SetActive(false);
		}
	}

	/// <summary>
	/// Turning the main camera off and on in the same call leaves it active, and its object goes
	/// through Unity's disable and enable callbacks.
	/// </summary>
	void HandleDailyRewardsClaim ()
	{
		mainCamera.SetActive (false);
		mainCamera.SetActive (true);
	}

    /// <summary>
    /// Subtracts the chapter cost straight from the stored balance, treating a missing key as 0,
    /// then marks the mode unlocked. With any other chapterToUnlock value nothing changes.
    /// </summary>
    public void UnlockChapter()
    {
        if (chapterToUnlock == 2)
        {
            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE, 0) - RALVENIXGameConstants.UnlockAcademy_Coins);
            RALVENIXGameConstants.IsAcademyModeUnlocked = 1;
            ShowChapterUnlockedPopup(2);
        }
        else if (chapterToUnlock == 3)
        {
            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE, 0) - RALVENIXGameConstants.UnlockFreeDrive_Coins);
            RALVENIXGameConstants.IsFreeDriveModeUnlocked = 1;
            ShowChapterUnlockedPopup(3);
        }
    }

    private void ShowChapterUnlockedPopup(int num)
    {
    }

    public void ChapterUnlockedOpenChapter()
    {
        if (chapterToUnlock == 2)
        {
            OpenChapter("Academy");
        }
        else if (chapterToUnlock == 3)
        {
            OpenChapter("FreeDrive");
        }
    }

    /// <summary>
    /// Static, so it can be called without a screen instance. GameMode is set first for every mode.
    /// License and Academy also set the level-select state, while FreeDrive leaves gameState as it
    /// is. An unknown mode sets GameMode but loads no scene.
    /// </summary>
    public static void OpenChapter(string mode)
    {
        RALVENIXGameConstants.GameMode = mode;
        if (mode == "License")
        {
            RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
            SceneManager.LoadScene("LevelSelectLicenseTest");
        }
        else if (mode == "Academy")
        {
            RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
            SceneManager.LoadScene("LevelSelect");
        }
        else if (mode == "FreeDrive")
        {
            SceneManager.LoadScene("LevelSelectFreeDrive");
        }
    }

    /// <summary>
    /// Checks for an interstitial ad before either path. In free drive, each retry switches between
    /// the two city variants for the current time of day: a stored 2 becomes 1 and loads
    /// FreeDriveCity1, and any other value becomes 2 and loads FreeDriveCity2.
    /// </summary>
    public void Retry()
    {
        RALVENIXAdHelper.CheckForInterstitial();

        if (RALVENIXGameConstants.GameMode == "FreeDrive")
        {
            GAHelper.LogEvent("start_level", "chapter_name", "fd");
            GAHelper.LogEvent("start_level", "opening_coin_balance", ScoreManager.GetCoinBalance());
            SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
            RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
            if (RALVENIXGameConstants.freeDriveMode == "Day")
            {
                if (RALVENIXGameConstants.FreeDriveCurrentCityDay == 2)
                {
                    RALVENIXGameConstants.FreeDriveCurrentCityDay = 1;
                    SceneManager.LoadScene("City");
                    SceneManager.LoadScene("FreeDriveCity1", LoadSceneMode.Additive);
                }
                else
                {
                    RALVENIXGameConstants.FreeDriveCurrentCityDay = 2;
                    SceneManager.LoadScene("City");
                    SceneManager.LoadScene("FreeDriveCity2", LoadSceneMode.Additive);
                }
            }
            else
            {
                if (RALVENIXGameConstants.FreeDriveCurrentCityDusk == 2)
                {
                    RALVENIXGameConstants.FreeDriveCurrentCityDusk = 1;
                    SceneManager.LoadScene("City");
                    SceneManager.LoadScene("FreeDriveCity1", LoadSceneMode.Additive);
                }
                else
                {
                    RALVENIXGameConstants.FreeDriveCurrentCityDusk = 2;
                    SceneManager.LoadScene("City");
                    SceneManager.LoadScene("FreeDriveCity2", LoadSceneMode.Additive);
                }
            }
        }
        else
        {
            GAHelper.LogEvent("start_level", "chapter_name", "pm");
            GAHelper.LogEvent("start_level", "Level", RALVENIXGameConstants.startLevelNo);
            GAHelper.LogEvent("start_level", "source", "replay_interim");
            GAHelper.LogEvent("start_level", "sequence", RALVENIXGameConstants.GameSequence);
            Debug.Log("Sequence" + RALVENIXGameConstants.GameSequence);
            // Coins earned in the level are taken back from the balance before the level restarts,
            // so a replay does not keep them. For example, a balance of 1200 with 200 earned
            // becomes 1000.
            if (GameManager.gameManager.totalCoinEarned > 0)
            {
                P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - GameManager.gameManager.totalCoinEarned);
            }

            GAHelper.LogEvent("start_level", "opening_coin_balance", ScoreManager.GetCoinBalance());
            GAHelper.LogEvent("interim_screen", "action", "retry");
            LevelDataManager.instance.RestartLevel(GameManager.gameManager.thisLevelNumber);
        }
    }

}
