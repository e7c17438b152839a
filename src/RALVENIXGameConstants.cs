using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's shared settings and state. Values that must survive a restart (progress, counters,
/// unlocks, purchases, settings, shown-once flags) are properties stored in PlayerPrefs; the rest
/// is state of the current run. Prices and rewards are defaults that RALVENIXDynamic may replace
/// with the remote config.
/// </summary>
public static class RALVENIXGameConstants
{
	//-----------------------------------------------------------------------
	// KEYS, IDS AND LINKS
	//-----------------------------------------------------------------------
	public const string KEY_COINBALANCE = "CoinBalance";
	public const string KEY_CREDITBALANCE = "CreditBalance";
	// Prefixes: the level key follows, e.g. KEY_LEVELSTARS + "License_1_" + 3.
	public const string KEY_ISLEVELUNLOCKED = "IsLevelUnlocked_";
	public const string KEY_LEVELSCORE = "LevelScore_";
	public const string KEY_LEVELSTARS = "LevelStars_";

	// Play Games achievement ids; GameServicesHelper also uses them as PlayerPrefs keys.
	public const string Ach_CrazyCollector = "ach_crazy_collector";
	public const string Ach_DrivingHero = "ach_driving_hero";
	public const string Ach_DrivingPro = "ach_driving_pro";
	public const string Ach_LicensedDriver = "ach_licensed_driver";
	public const string Ach_MostWanted = "ach_most_wanted";
	public const string Ach_TheCharmer = "ach_the_charmer";

	public const string mopubBannerPhoneID = "YOUR_MOPUB_BANNER_PHONE_ID";
	public const string mopubBannerTabID = "YOUR_MOPUB_BANNER_TAB_ID";
	public const string mopubExitAdPhoneID = "YOUR_MOPUB_EXIT_AD_PHONE_ID";
	public const string mopubExitAdTabID = "YOUR_MOPUB_EXIT_AD_TAB_ID";
	public const string mopubInterstitialPhoneID = "YOUR_MOPUB_INTERSTITIAL_PHONE_ID";
	public const string mopubInterstitialTabID = "YOUR_MOPUB_INTERSTITIAL_TAB_ID";
	public const string SUPERSONIC_APPLICATION_KEY = "YOUR_IRONSOURCE_APP_KEY";
	public static string advertising_ID = string.Empty;

	public const string game_Id = "hop_android_combined";
	public const string PNSID = "76";

	/// <summary>
	/// Remote config (GameData.requestURL). Its extras may replace gameDataURL and vehicleDataURL.
	/// </summary>
	public static string dynamicDataLink = "http://s01.gameserver.example/games/init?game_id=hop_android_combined";
	public static string gameDataURL = "http://s01.gameserver.example/crazytown/CrazyTown_GameData.json";
	public static string vehicleDataURL = "http://s01.gameserver.example/crazytown/CrazyTown_VehicleData.json";
	public const string PrivacyPolicyUrl = "http://privacy.example/crazytown";
	public const string RateUsLink = "http://store.example/crazytown";

	/// <summary>
	/// Unlocks every car when true (CarProperties.Awake). Stays false.
	/// </summary>
	public static readonly bool UnlockEveryCar = false;

	//-----------------------------------------------------------------------
	// PRICES AND REWARDS (defaults; RALVENIXDynamic may overwrite them)
	//-----------------------------------------------------------------------
	public static int SedanCoins = 0;
	public static int TaxiCoins = 500;
	public static int CopCarCoins = 1000;
	public static int FireTruckCoins = 1500;
	public static int TowTruckCoins = 2000;
	public static int DumpTruckCoins = 2500;
	public static int LimoCoins = 3000;
	public static int BusCoins = 3500;
	public static int AmbulanceCoins = 4000;
	public static int TankCoins = 5000;
	public static int SwatTruckCoins = 6000;
	public static int CuteCarCoins = 7000;
	public static int MonsterTruckCoins = 8000;
	public static int VintageCarCoins = 9000;
	public static int DuneBuggyCoins = 10000;

	public static int CoinPack_1 = 500;
	public static int CoinPack_2 = 1200;
	public static int CoinPack_3 = 2500;
	public static int CoinPack_4 = 6000;
	public static int CoinPack_5 = 15000;

	public static int InterstitialTimer = 60;
	public static int FreeDriveCoins = 10;
	public static int DefaultCoinBalance = 0;
	public static int RewardVideo_Coins = 100;
	public static int UnlockFreeDrive_Coins = 5000;
	public static int UnlockAcademy_Coins = 3000;
	public static int InterimScreenCarPriceRange = 500;
	public static int IsInGameBannerOn = 1;
	public static int Revive_Coins_1 = 100;
	public static int Revive_Coins_2 = 200;
	public static int Revive_Coins_3 = 300;
	public static int colorsliderunlock_coins = 1000;
	public static int RoadSignsCoinsPenalty = 10;
	public static int FreeDriveUnlockStarCount = 30;

	/// <summary>
	/// Completed games allowed without internet before starting a level needs a connection.
	/// </summary>
	public static int Grace_plays = 5;
	public static string Grace_plays_message = "PLEASE CONNECT TO THE INTERNET TO KEEP PLAYING.";

	// Level-end coins per star count (index = stars - 1) and the average shown in the garage;
	// LoadDynamicData fills them from the vehicle data.
	public static int[] SedanStarCoins = { 10, 20, 30 };
	public static int[] TaxiStarCoins = { 10, 20, 30 };
	public static int[] CopCarStarCoins = { 10, 20, 30 };
	public static int[] FireTruckStarCoins = { 10, 20, 30 };
	public static int[] TowTruckStarCoins = { 10, 20, 30 };
	public static int[] DumpTruckStarCoins = { 10, 20, 30 };
	public static int[] DuneBuggyStarCoins = { 10, 20, 30 };
	public static int[] AmbulanceStarCoins = { 10, 20, 30 };
	public static int[] TankStarCoins = { 10, 20, 30 };
	public static int[] SwatTruckStarCoins = { 10, 20, 30 };
	public static int[] CuteCarStarCoins = { 10, 20, 30 };
	public static int[] MonsterTruckStarCoins = { 10, 20, 30 };
	public static int[] BusStarCoins = { 10, 20, 30 };
	public static int[] VintageStarCoins = { 10, 20, 30 };
	public static int[] LimoStarCoins = { 10, 20, 30 };

	public static int SedanAverageCoins = 25;
	public static int TaxiAverageCoins = 25;
	public static int CopAverageCoins = 25;
	public static int FireAverageCoins = 25;
	public static int TowAverageCoins = 25;
	public static int DumpAverageCoins = 25;
	public static int DuneAverageCoins = 25;
	public static int AmbulanceAverageCoins = 25;
	public static int TankAverageCoins = 25;
	public static int SwatAverageCoins = 25;
	public static int CuteAverageCoins = 25;
	public static int MonsterAverageCoins = 25;
	public static int BusAverageCoins = 25;
	public static int VintageAverageCoins = 25;
	public static int LimoAverageCoins = 25;

	// Only their length is used: it sizes the daily reward arrays read from the remote config.
	public static readonly string[] dailyRewards = new string[30];
	public static readonly string[] dailyRewards_alternate = new string[30];

	/// <summary>
	/// Steering factor per sensitivity step; tiltSensitivity indexes it (default step 3 = 1).
	/// </summary>
	public static readonly float[] sensitivity = { 0.4f, 0.6f, 0.8f, 1f, 1.2f, 1.4f };

	//-----------------------------------------------------------------------
	// STORE PRICE TEXTS (filled from the store's product list)
	//-----------------------------------------------------------------------
	public static string No_Ads_IAP = string.Empty;
	public static string Coin_Pack_1_IAP = string.Empty;
	public static string Coin_Pack_2_IAP = string.Empty;
	public static string Coin_Pack_3_IAP = string.Empty;
	public static string Coin_Pack_4_IAP = string.Empty;
	public static string Coin_Pack_5_IAP = string.Empty;
	public static string Combo_Pack_IAP = string.Empty;
	public static string AecRm1954_IAP = string.Empty;
	public static string Aston_Martin_DB5_IAP = string.Empty;
	public static string Bmw_PoliceCar_IAP = string.Empty;
	public static string Dodge_Charger_IAP = string.Empty;
	public static string GMC_Yukov_IAP = string.Empty;
	public static string Jaguar_XJ_220_IAP = string.Empty;
	public static string Jeep_Compass_IAP = string.Empty;
	public static string Lamborghini_PoliceCar_IAP = string.Empty;
	public static string London_Taxi_IAP = string.Empty;
	public static string Mclaren_MP4_IAP = string.Empty;
	public static string Nissan_GTR_IAP = string.Empty;
	public static string Rolls_Royce_IAP = string.Empty;

	//-----------------------------------------------------------------------
	// STATE OF THE CURRENT RUN
	//-----------------------------------------------------------------------
	public static GameStates gameState = GameStates.INTRO;
	/// <summary>
	/// "License", "Academy" or "FreeDrive".
	/// </summary>
	public static string GameMode = "License";
	/// <summary>
	/// 1-based level number of the level being started or just played.
	/// </summary>
	public static int startLevelNo = 1;
	/// <summary>
	/// 0-based index into the garage list ordered by _CarNumbInGarage.
	/// </summary>
	public static int Last_Current_Index = 0;
	public static string DirectLevel_FromCarUnlock = string.Empty;
	public static string lastPlayedLevel = string.Empty;
	public static bool levelFromWhere = false;
	public static string freeDriveMode = "Day";
	public static int FreeDriveCurrentCityDay = 1;
	public static int FreeDriveCurrentCityDusk = 1;
	public static bool isPlayingFreeDrive = false;
	public static bool gameOverByPedestrian = false;
	/// <summary>
	/// True when the last level was won.
	/// </summary>
	public static bool Level_win_lose = false;
	/// <summary>Revives of this level so far, by video or coins; GameManager.Awake resets it.</summary>
	public static int reviveCounter = 0;
	/// <summary>The coin price of the next revive: Revive_Coins_1, _2, then _3 for the third and any later one.</summary>
	public static int ReviveCoins {
		get { return reviveCounter == 0 ? Revive_Coins_1 : reviveCounter == 1 ? Revive_Coins_2 : Revive_Coins_3; }
	}
	public static DateTime levelStartTime = DateTime.Now;
	/// <summary>
	/// Stars of the level just played, 0 to 3.
	/// </summary>
	public static int currentStarCount = 0;
	public static int bonusCoinsEarned = 0;
	public static int rewardedCoinsEarned = 0;
	public static bool isLevelRewarded = false;

	// Where the garage was opened from.
	public static bool GarageFromFreeDrive = false;
	public static bool GarageFromInterimScreen = false;
	public static bool GarageFromLevelEnd = false;
	public static bool GarageFromLevelSelect = false;
	public static bool GarageFromPauseScreen = false;
	public static bool comingFromCarUnlockPopUp = false;

	// Open overlays and once-per-run guards.
	public static bool isStoreLoaded = false;
	public static bool SettingsOpen = false;
	public static bool DailyRewardOpen = false;
	public static bool isRewardedScreenOpen = false;
	public static bool ShowingDailyRewardsFromFreeGift = false;
	public static bool isExitGamePopupActive = false;
	public static bool HasBeenAskedToLogin = false;
	public static bool isLevelDynamicDataLoaded = false;
	public static bool isPNSURLOpened = false;
	/// <summary>True until today's daily reward is claimed (the daily-reward asset keeps the claim date in "LastRewardTime").</summary>
	public static bool isRewardAvailable {
		get { DateTime last; return !DateTime.TryParse(PlayerPrefs.GetString("LastRewardTime"), out last) || last.Date < DateTime.Today; }
	}

	// Ads: what the next rewarded video pays (store coins, double coins, else a revive).
	public static bool isInterstitialLoaded = false;
	public static bool isInterstitialRequested = false;
	public static bool isDoubleCoin = false;
	public static bool isRewardFromStore = false;

	//-----------------------------------------------------------------------
	// SAVED PROGRESS, COUNTERS AND SETTINGS (PlayerPrefs)
	//-----------------------------------------------------------------------
	/// <summary>
	/// Length of the per-car flag arrays when fewer are saved, so that a first run can index
	/// every car.
	/// </summary>
	const int MaxCars = 40;

	/// <summary>
	/// App launches; GameConstants.Awake counts them under "sessioncount".
	/// </summary>
	public static int SessionCounter {
		get { return PlayerPrefs.GetInt("sessioncount", 0); }
	}

	/// <summary>
	/// The car chosen for driving; written directly as PlayerPrefs "CurrentCar".
	/// </summary>
	public static string CurrentCar {
		get { return PlayerPrefs.GetString("CurrentCar"); }
	}

	public static string CurrentlyChosenCharacter {
		get { return PlayerPrefs.GetString("CurrentlyChosenCharacter"); }
	}

	public static int gamesCompleted {
		get { return PlayerPrefs.GetInt("gamesCompleted", 0); }
		set { SetInt("gamesCompleted", value); }
	}

	public static int GamePlayCounter {
		get { return PlayerPrefs.GetInt("GamePlayCounter", 0); }
		set { SetInt("GamePlayCounter", value); }
	}

	public static int GameSequence {
		get { return PlayerPrefs.GetInt("GameSequence", 0); }
		set { SetInt("GameSequence", value); }
	}

	public static int TotalStarCount {
		get { return PlayerPrefs.GetInt("TotalStarCount", 0); }
		set { SetInt("TotalStarCount", value); }
	}

	public static int firstThreeLevelStarCounter {
		get { return PlayerPrefs.GetInt("firstThreeLevelStarCounter", 0); }
		set { SetInt("firstThreeLevelStarCounter", value); }
	}

	public static int winCounterforAchiv {
		get { return PlayerPrefs.GetInt("winCounterforAchiv", 0); }
		set { SetInt("winCounterforAchiv", value); }
	}

	/// <summary>
	/// True once License level 1 has stars.
	/// </summary>
	public static bool isFirstLevelPlayed {
		get { return PlayerPrefs.GetInt(KEY_LEVELSTARS + "License_1_1", 0) > 0; }
	}

	public static bool isSecondLevelPlayed {
		get { return PlayerPrefs.GetInt(KEY_LEVELSTARS + "License_1_2", 0) > 0; }
	}

	/// <summary>
	/// 0 = steering wheel, 1 = buttons, 2 = tilt (the order of GameManager.allDrivesLocal).
	/// </summary>
	public static int CurrentControl {
		get { return PlayerPrefs.GetInt("CurrentControl", 0); }
		set { SetInt("CurrentControl", value); }
	}

	public static bool ControlsFlipped {
		get { return GetBool("ControlsFlipped", false); }
		set { SetBool("ControlsFlipped", value); }
	}

	public static bool IsManualTransmission {
		get { return GetBool("IsManualTransmission", false); }
		set { SetBool("IsManualTransmission", value); }
	}

	/// <summary>
	/// Index into sensitivity. Kept per car under "sensitivity" + CurrentCar, the key Pause and
	/// Settings use, with the same default 3.
	/// </summary>
	public static int tiltSensitivity {
		get { return (int)PlayerPrefs.GetFloat("sensitivity" + CurrentCar, 3); }
		set { SetFloat("sensitivity" + CurrentCar, value); }
	}

	/// <summary>
	/// Music volume, 0 to 1.
	/// </summary>
	public static float music {
		get { return PlayerPrefs.GetFloat("music", 1f); }
		set { SetFloat("music", value); }
	}

	/// <summary>
	/// Sound effects volume, 0 to 1.
	/// </summary>
	public static float sfx {
		get { return PlayerPrefs.GetFloat("sfx", 1f); }
		set { SetFloat("sfx", value); }
	}

	/// <summary>
	/// 1 when unlocked. Stored as "unlockAcademy", named like the "unlockFree" key that
	/// ChapterStatus reads for the free drive chapter.
	/// </summary>
	public static int IsAcademyModeUnlocked {
		get { return PlayerPrefs.GetInt("unlockAcademy", 0); }
		set { SetInt("unlockAcademy", value); }
	}

	/// <summary>
	/// 1 when unlocked; the same key ChapterStatus reads for the free drive chapter.
	/// </summary>
	public static int IsFreeDriveModeUnlocked {
		get { return PlayerPrefs.GetInt("unlockFree", 0); }
		set { SetInt("unlockFree", value); }
	}

	public static bool AcademyChapterUnlockPopupShown {
		get { return GetBool("AcademyChapterUnlockPopupShown", false); }
		set { SetBool("AcademyChapterUnlockPopupShown", value); }
	}

	public static bool FreeDriveUnlockPopupShown {
		get { return GetBool("FreeDriveUnlockPopupShown", false); }
		set { SetBool("FreeDriveUnlockPopupShown", value); }
	}

	/// <summary>
	/// Marks a newly unlocked car until the garage has shown it.
	/// </summary>
	public static bool CarUnlockBlip {
		get { return GetBool("CarUnlockBlip", false); }
		set { SetBool("CarUnlockBlip", value); }
	}

	/// <summary>
	/// _CarNumbInGarage (1-based) of the car the unlock popup and the garage show.
	/// </summary>
	public static int CarUnlockPopUpNumber {
		get { return PlayerPrefs.GetInt("CarUnlockPopUpNumber", 1); }
		set { SetInt("CarUnlockPopUpNumber", value); }
	}

	/// <summary>
	/// Per car (CarProperties.Cars order): already offered by the upsell popup. Returns a copy;
	/// write the array back to keep changes.
	/// </summary>
	public static bool[] CarsUpsold {
		get { return GetCarFlags("CarsUpsold"); }
		set {
			PlayerPrefsX.SetBoolArray("CarsUpsold", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Per car: the unlock popup was shown. InterimScreen writes the PlayerPrefsX array itself.
	/// Returns a copy; write the array back to keep changes.
	/// </summary>
	public static bool[] isCarUnlockPopUpShown {
		get { return GetCarFlags("isCarUnlockPopUpShown"); }
		set {
			PlayerPrefsX.SetBoolArray("isCarUnlockPopUpShown", value);
			PlayerPrefs.Save();
		}
	}

	public static bool IsColorPickerPurchased {
		get { return GetBool("IsColorPickerPurchased", false); }
		set { SetBool("IsColorPickerPurchased", value); }
	}

	/// <summary>
	/// Level number to map location index, stored as "level:location,level:location". Returns a
	/// copy; assign it back to keep changes.
	/// </summary>
	public static Dictionary<int, int> LevelPositions {
		get {
			Dictionary<int, int> positions = new Dictionary<int, int>();
			foreach (string pair in PlayerPrefs.GetString("LevelPositions").Split(',')) {
				string[] kv = pair.Split(':');
				int level, location;
				if (kv.Length == 2 && int.TryParse(kv[0], out level) && int.TryParse(kv[1], out location))
					positions[level] = location;
			}
			return positions;
		}
		set {
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<int, int> p in value)
				pairs.Add(p.Key + ":" + p.Value);
			PlayerPrefs.SetString("LevelPositions", string.Join(",", pairs.ToArray()));
			PlayerPrefs.Save();
		}
	}

	public static int InterimScreenComboUpsellCounter {
		get { return PlayerPrefs.GetInt("InterimScreenComboUpsellCounter", 0); }
		set { SetInt("InterimScreenComboUpsellCounter", value); }
	}

	public static int InterimScreenGarageCarCounter {
		get { return PlayerPrefs.GetInt("InterimScreenGarageCarCounter", 0); }
		set { SetInt("InterimScreenGarageCarCounter", value); }
	}

	// Wins on install days 1 to 3, the rate-us popups shown on those days, and the rate-us cycle.
	public static int RateUs_3_StarCountDay_1 {
		get { return PlayerPrefs.GetInt("RateUs_3_StarCountDay_1", 0); }
		set { SetInt("RateUs_3_StarCountDay_1", value); }
	}

	public static int RateUs_3_StarCountDay_2 {
		get { return PlayerPrefs.GetInt("RateUs_3_StarCountDay_2", 0); }
		set { SetInt("RateUs_3_StarCountDay_2", value); }
	}

	public static int RateUs_3_StarCountDay_3 {
		get { return PlayerPrefs.GetInt("RateUs_3_StarCountDay_3", 0); }
		set { SetInt("RateUs_3_StarCountDay_3", value); }
	}

	public static bool RateUs_3_StarPopupShownDay_1 {
		get { return GetBool("RateUs_3_StarPopupShownDay_1", false); }
		set { SetBool("RateUs_3_StarPopupShownDay_1", value); }
	}

	public static bool RateUs_3_StarPopupShownDay_2 {
		get { return GetBool("RateUs_3_StarPopupShownDay_2", false); }
		set { SetBool("RateUs_3_StarPopupShownDay_2", value); }
	}

	public static bool RateUs_3_StarPopupShownDay_3 {
		get { return GetBool("RateUs_3_StarPopupShownDay_3", false); }
		set { SetBool("RateUs_3_StarPopupShownDay_3", value); }
	}

	public static bool RateUsDone {
		get { return GetBool("RateUsDone", false); }
		set { SetBool("RateUsDone", value); }
	}

	public static int RateUsPopupCount {
		get { return PlayerPrefs.GetInt("RateUsPopupCount", 0); }
		set { SetInt("RateUsPopupCount", value); }
	}

	// Cumulative ad counters sent as analytics user properties.
	public static int InterstitialImpression {
		get { return PlayerPrefs.GetInt("InterstitialImpression", 0); }
		set { SetInt("InterstitialImpression", value); }
	}

	public static int RewardImpression {
		get { return PlayerPrefs.GetInt("RewardImpression", 0); }
		set { SetInt("RewardImpression", value); }
	}

	public static int VideosWatched {
		get { return PlayerPrefs.GetInt("VideosWatched", 0); }
		set { SetInt("VideosWatched", value); }
	}

	public static int CoinsDoubled {
		get { return PlayerPrefs.GetInt("CoinsDoubled", 0); }
		set { SetInt("CoinsDoubled", value); }
	}

	//-----------------------------------------------------------------------
	// PURCHASES (PlayerPrefs)
	//-----------------------------------------------------------------------
	/// <summary>
	/// Stored under "Combo", the key GameConstants.ComboPurchased reads.
	/// </summary>
	public static bool ComboPurchased {
		get { return GetBool("Combo", false); }
		set { SetBool("Combo", value); }
	}

	public static bool NoAdsPurchased {
		get { return GetBool("NoAdsPurchased", false); }
		set { SetBool("NoAdsPurchased", value); }
	}

	public static bool Deal1Purchased {
		get { return GetBool("Deal1Purchased", false); }
		set { SetBool("Deal1Purchased", value); }
	}

	public static bool SUV_DealPurchased {
		get { return GetBool("SUV_DealPurchased", false); }
		set { SetBool("SUV_DealPurchased", value); }
	}

	public static bool PoliceCars_DealPurchased {
		get { return GetBool("PoliceCars_DealPurchased", false); }
		set { SetBool("PoliceCars_DealPurchased", value); }
	}

	//-----------------------------------------------------------------------
	// METHODS
	//-----------------------------------------------------------------------
	/// <summary>
	/// Seconds since levelStartTime.
	/// </summary>
	public static double GetLevelDuration()
	{
		return (DateTime.Now - levelStartTime).TotalSeconds;
	}

	/// <summary>
	/// Readable car name for a prefab name, e.g. "Aston_Martin_DB5" gives "Aston Martin DB5".
	/// </summary>
	public static string GetCarName(string prefabName)
	{
		if (string.IsNullOrEmpty(prefabName))
			return string.Empty;
		return prefabName.Replace('_', ' ');
	}

	/// <summary>
	/// 1-based garage position shown at step 0 to 11 of the interim screen's garage cycle.
	/// </summary>
	public static int GetInterimScreenGarageOrder(int step)
	{
		return step % 12 + 1;
	}

	/// <summary>
	/// Upsell popup for step 0 to 4 of the interim screen's cycle: 0 is the no-ads offer, 4 the
	/// combo offer, 1 to 3 the others.
	/// </summary>
	public static int GetintermScreenComboUpsellOrder(int counter)
	{
		return comboUpsellOrder[counter % comboUpsellOrder.Length];
	}

	static readonly int[] comboUpsellOrder = { 0, 1, 2, 3, 4 };

	static bool GetBool(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	static void SetBool(string key, bool value)
	{
		SetInt(key, value ? 1 : 0);
	}

	static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A saved per-car bool array, padded with false to at least MaxCars entries.
	/// </summary>
	static bool[] GetCarFlags(string key)
	{
		bool[] saved = PlayerPrefsX.GetBoolArray(key);
		if (saved.Length >= MaxCars)
			return saved;
		bool[] flags = new bool[MaxCars];
		saved.CopyTo(flags, 0);
		return flags;
	}
}
