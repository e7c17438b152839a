/*
 * Holds game-wide settings and progress, partly in static fields that outlive scene loads and
 * partly in properties that read and write PlayerPrefs on every access. Awake keeps one instance
 * alive across scenes and destroys later copies. It also reads tilt sensitivity, counts launches,
 * fills the per-car speed table, picks a quality level from system memory and measures the screen
 * diagonal in inches. The screen-size helpers use that diagonal to sort devices into phones and
 * tablets. Each PlayerPrefs-backed setter calls Save at once, so those values survive a restart.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour
{
	public GameConstants.Scenes currentScene;
	public GameConstants.Modes currentMode;
	public GameConstants.Scenario currentScenario;
	/// <summary>
	/// The instance Awake keeps. Other scripts reach the instance fields, such as speeds, through
	/// it.
	/// </summary>
	public static GameConstants constants;
	public static int gamesPlayed = 0;
	public static int InterstitFreq = 3;
	public static bool isAndroidPhone = false;
	public string _currentMode = string.Empty;
	public static int themeNumber = 0;
	public static int totalStars = 0;
	public static bool isIntroStarted = false;
	public static string AppId = "YOUR_APP_ID";
	public static bool isURLOpened = false;
	public static bool isBadgeClcked = false;
	public static int money;
	public static string fromScreen = string.Empty;
	public static bool showtick = false;
	public static string curentmode = string.Empty;
	/// <summary>
	/// Starts at 1, but Awake replaces it with the stored "sensitivity" value, which is 3 when
	/// nothing has been saved.
	/// </summary>
	public static float tiltSensitivity = 1f;
	public static bool comingFromCarUnlockPopUp = false;
	public static int carCounterOverride = 0;
	public static string feedback_string = string.Empty;
	public static int dynamic_ads = 0;
	public static bool isRestoring = false;
	public static int citydamage = 0;
	public static int signaldemage = 0;
	public static int gameplayCount = 0;
	/// <summary>
	/// Each access goes to PlayerPrefsX under a key equal to the property name. Editing an element
	/// of a returned array stores nothing unless the array is assigned back through the setter.
	/// </summary>
	public static string[] CrazyCharacterDialogue1 {
		get {
			return PlayerPrefsX.GetStringArray ("CrazyCharacterDialogue1", string.Empty, 0);
		}
		set {
			PlayerPrefsX.SetStringArray ("CrazyCharacterDialogue1", value);
		}
	}

	public static string[] CrazyCharacterDialogue2 {
		get {
			return PlayerPrefsX.GetStringArray ("CrazyCharacterDialogue2", string.Empty, 0);
		}
		set {
			PlayerPrefsX.SetStringArray ("CrazyCharacterDialogue2", value);
		}
	}

	public static string[] CrazyCharacterDialogue3 {
		get {
			return PlayerPrefsX.GetStringArray ("CrazyCharacterDialogue3", string.Empty, 0);
		}
		set {
			PlayerPrefsX.SetStringArray ("CrazyCharacterDialogue3", value);
		}
	}
	public static string[] CrazyCarName {
		get {
			return PlayerPrefsX.GetStringArray ("CrazyCarName", string.Empty, 0);
		}
		set {
			PlayerPrefsX.SetStringArray ("CrazyCarName", value);
		}
	}
	public static string[] CrazyCharacter {
		get {
			return PlayerPrefsX.GetStringArray ("CrazyCharacter", string.Empty, 0);
		}
		set {
			PlayerPrefsX.SetStringArray ("CrazyCharacter", value);
		}
	}
	/// <summary>
	/// One entry for each of 33 cars, indexed by car. carSpeedsReverse matches it except at index
	/// 13 (1 against 1.4) and index 18 (1.1 against 1.5).
	/// </summary>
	[HideInInspector]
	public static float[] carSpeeds = new float[33] { 1f, 1f, 1.3f, 1f, 1.7f, 1.3f, 1.6f, 1.6f, 1.1f, 1.4f, 1.3f, 1f, 1f, 1f, 2f, 2f, 1.5f, 1.1f, 1.1f, 1.3f, 1.2f, 1.3f, 1.9f, 1f, 2f, 1.9f, 2.1f, 2.1f, 1.2f, 2.5f, 2.5f, 2.5f, 2.5f };
	[HideInInspector]
	public static float[] carSpeedsReverse = new float[33] { 1f, 1f, 1.3f, 1f, 1.7f, 1.3f, 1.6f, 1.6f, 1.1f, 1.4f, 1.3f, 1f, 1f, 1.4f, 2f, 2f, 1.5f, 1.1f, 1.5f, 1.3f, 1.2f, 1.3f, 1.9f, 1f, 2f, 1.9f, 2.1f, 2.1f, 1.2f, 2.5f, 2.5f, 2.5f, 2.5f };
	/// <summary>
	/// Reads as true until something stores false.
	/// </summary>
	public static bool isFirstPlay {
		get {
			return PlayerPrefsX.GetBool ("isFirstPlay", true);
		}
		set {
			PlayerPrefsX.SetBool ("isFirstPlay", value);
		}
	}
	void Awake ()
	{
				// The first GameConstants to wake becomes the shared one and survives scene loads.
				// Any later copy destroys its own GameObject.
				if (constants == null) {
						DontDestroyOnLoad (gameObject);
						constants = this;
				} else if (constants != this)
						Destroy (gameObject);

				// Destroy takes effect later in the frame, so the rest of Awake still runs for a
				// duplicate. Only the session count below is guarded against that.
				tiltSensitivity = PlayerPrefs.GetFloat ("sensitivity", 3f);
				Application.targetFrameRate = 30;

				// Counts app launches: only the Awake of the instance kept adds one, not that of a
				// duplicate that is being destroyed.
				int sessionCount = PlayerPrefs.GetInt ("sessioncount", 0);
				if (constants == this)
						PlayerPrefs.SetInt ("sessioncount", sessionCount + 1);

				// Rebuilt on every Awake and kept on the instance, not as a static, so it is read
				// through constants.speeds.
				speeds = new int[34]
				{
						2,		//LBU Camaro
						2,		//336 Ferrari
						3,		//Dodge
						2,		//S5 Audi
						4,		//LBU
						3,		//md cop
						4,		//MD Limousine
						4,		//LBU Miura
						3, 		//RS5
						3, 		//Rav 4
						3, 		//LHD Bluebird
						2, 		//UAZ
						2, 		//short Bronco
						3, 		//Budhu
						5, 		//Subaru
						5,		//Dirt Tracker
						4,		//LBU F40
						3,		//Ambulance
						3,		//911
						3,		//Veyron
						4,		//Golf TCR
						3,		//BMW
						4,		//Super Golf GTI
						3,		//GT350
						5,		//Crown Vic
						4,		//Buck
						5,		//Milenia
						5,		//Tarmac
						3,		//Fox
						5,		//SLK AMG
						5,		//Turbo S Porsche
						5,		//3 Series GT
						5,		//LS460 Lexus
						5
				};
	
				// Also sets screenWidth, screenHeight and androidDevSize, which the lines below
				// then compute again in the same way.
				isAndroidPhone = IsAndroidPhone ();

				print ("degrading quality settings... --------------------------------------------->>>>>" );

				// systemMemorySize is in megabytes. A 2048 MB device gets level 5 and a 1024 MB
				// device gets level 0. Passing true also applies expensive changes such as
				// anti-aliasing.
				if (SystemInfo.systemMemorySize > 1025) 
						QualitySettings.SetQualityLevel (5, true);
				else
						QualitySettings.SetQualityLevel (0, true);

				// Pixels divided by dots per inch gives inches, and Pythagoras gives the diagonal.
				// For example, 1080 by 1920 pixels at 420 dpi is 2.57 by 4.57 inches, a diagonal
				// of about 5.24.
				screenWidth = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
				screenHeight = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
				androidDevSize = Mathf.Sqrt (Mathf.Pow (screenWidth, 2f) + Mathf.Pow (screenHeight, 2f));
		}

		/// <summary>
		/// The bar here is lower than the one Awake uses for quality: 768 MB counts as high end
		/// here but gets quality level 0 there.
		/// </summary>
		public bool isHighEnd ()
		{
				if (SystemInfo.systemMemorySize > 512) {
						return true;
				}

				return false;
		}

		public static int collectedStars {
				get { return PlayerPrefs.GetInt ("coll stars", 0); }
				set { 
						PlayerPrefs.SetInt ("coll stars", value);
						PlayerPrefs.Save ();
				}
		}

		public static int OfferwallStars {
				get { return PlayerPrefs.GetInt ("offerwall stars", 0); }
				set { 
						PlayerPrefs.SetInt ("offerwall stars", value);
						PlayerPrefs.Save ();
				}
		}
		/// <summary>
		/// Each read adds the games played since the last read to the stored count and writes it
		/// back, so reading twice without a new game leaves the stored value as it is.
		/// </summary>
		public int _gamePlayCount {
				get {
						// GetInt without a default returns 0 for a missing key. Example: a stored
						// 4 plus a gameplayCount of 2 gives 6, which is stored and returned, and
						// gameplayCount drops to 0. No Save is called here.
						int playCount = PlayerPrefs.GetInt ("gameplaycount");

						playCount = gameplayCount + playCount;
						gameplayCount = 0;
						PlayerPrefs.SetInt ("gameplaycount", playCount);

						return playCount;
				}
		}
		/// <summary>
		/// Written by both Awake and IsAndroidPhone, which compute them the same way.
		/// </summary>
		private static float screenWidth;
		private static float screenHeight;
		public static double androidDevSize;
	
		void Start ()
		{
				// Reset on each Start, and only playerAuthenticated sets it back to true. The
				// device identifier is stored under "userid" on every launch, without a Save.
				authenticated = false;
				PlayerPrefs.SetString ("userid", SystemInfo.deviceUniqueIdentifier);

		}

		void OnDisable ()
		{
	
		}

		void playerAuthenticated ()
		{
				if (!authenticated) {
						authenticated = true;
				}
		}

		bool authenticated;

		void OnEnable ()
		{
	
				externalLinkclicked = false;

		}
		bool externalLinkclicked ;
		/// <summary>
		/// Losing focus sets the flag and regaining focus clears it, so it is true only while the
		/// app is in the background. OnEnable also clears it.
		/// </summary>
		void OnApplicationFocus(bool focus)
		{
				
				if(!focus)
				{
						externalLinkclicked=true;

				}
				else{
						externalLinkclicked=false;
				}
		}

		public static int camCounter {
				get { 
						return PlayerPrefs.GetInt ("cam", 0);
				}
				set { 
						PlayerPrefs.SetInt ("cam", value);
						PlayerPrefs.Save ();
				}
		}


		/// <summary>
		/// Reads as 5 when nothing is stored. The static field rewardedStars starts at the same
		/// value but is kept separately.
		/// </summary>
		public static int RewardedStars {
				get { return PlayerPrefs.GetInt ("rewardedStars",5); }
				set { 
						PlayerPrefs.SetInt ("rewardedStars", value);
						PlayerPrefs.Save ();
				}
		}
		public static string feedbackstring {
				get { return PlayerPrefs.GetString ("feedbacktext", "LIKE THE GAME?\nTELL US MORE!"); }
				set { 
						PlayerPrefs.SetString ("feedbacktext", value);
						PlayerPrefs.Save ();
				}
		}

	
		/// <summary>
		/// Computes the diagonal again rather than relying on Awake, so it works before Awake has
		/// run. A diagonal of exactly 6.0 still counts as a phone, and the 5.24-inch example above
		/// returns true.
		/// </summary>
		public static bool IsAndroidPhone ()
		{
				screenWidth = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
				screenHeight = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
				androidDevSize = Mathf.Sqrt (Mathf.Pow (screenWidth, 2f) + Mathf.Pow (screenHeight, 2f));

				if (androidDevSize > 6.0) {
						return false;
				} else {
						return true;
				}

		}
		public static int StarsRespawnTime {
				get { return PlayerPrefs.GetInt ("starRespawn", 2); }
				set { 
						PlayerPrefs.SetInt ("starRespawn", value);
						PlayerPrefs.Save ();
				}
		}

		public static int StarSelfDestructTime {
				get { return PlayerPrefs.GetInt ("starSelfDestruct", 30); }
				set { 
						PlayerPrefs.SetInt ("starSelfDestruct", value);
						PlayerPrefs.Save ();
				}
		}
		public int isReviveOnFromServer=1;
		public int isBannerFromServer = 1;
		/// <returns>The dev type.</returns>
		public static string androidDevType ()
		{
				// Uses androidDevSize as last computed. Before Awake or IsAndroidPhone has run it
				// is 0, which gives "androidPhone". Exactly 6, 8 or 11 inches, and anything at or
				// above 11, reach the last branch, so 12.2 inches gives "checkforkindle".
				if (androidDevSize > 6.0 && androidDevSize < 8.0) {
						return "androidTAB7inches";
				} else if (androidDevSize > 8.0 && androidDevSize < 11.0) {
						return "androidTAB10inches";
				} else if (androidDevSize < 6.0) {
						return "androidPhone";
				} else {
						return "checkforkindle";
				}
		}

		public static int instructor {
				// -1 is returned while nothing has been stored.
				get { return PlayerPrefs.GetInt ("instructor", -1); }
				set { 
						PlayerPrefs.SetInt ("instructor", value);
						PlayerPrefs.Save ();
				}
		}

		/// <summary>
		/// Shows a native alert and returns false when Unity reports no reachable network. Any
		/// available network type counts as connected, even one without real internet access.
		/// </summary>
		public static bool isNetConnected ()
		{
				if (Application.internetReachability != NetworkReachability.NotReachable) {
						return true;
				} else {
						string[] buttons = { "OK" };
						Prime31.EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			
			
				}
		

		
				return false;
		}

		public enum Modes
		{
				Licence_test,
				Parking_garage,
				Car_test,
				City_test,
				Snow,
				Rain,
				Road_Signs,
				Free,
				New_City1,
				New_City2,
				New_City3,
				Default
		}

		public enum Scenes
		{
				MAIN_MENU,
				LEVEL_SELECT,
				CAR_SELECT,
				MODE_SELECT,
				FREE,
				INTRO
		}

		public enum Scenario
		{
				Night,
				Day,
				open,
				None
		}

		private bool isIPhone4;

		AsyncOperation loadLevl;

		[HideInInspector]
		public Vector3 playerPos;

		[HideInInspector]
		public Vector3 playerRot;
	
		[HideInInspector]
		public bool
				keepPlayerStats;

		[HideInInspector]
		public Vector3
				cameraPos;

		[HideInInspector]
		public Vector3
				cameraRot;

		[HideInInspector]
		public Vector3
				playerVelocity;

		public static int popupNumber;

		[HideInInspector]
		public int[] starsRequiredToUnlockCars;

		[HideInInspector]
		public int [] speeds;
		[HideInInspector]
		public int [] healths;

		public static bool isReviveOn;

		private bool restoredItem;

		public static int restartCount = 0;
		public static int maxRestartForNextEnable = 1;
		/// <summary>
		/// Static values that match the defaults of StarsRespawnTime, StarSelfDestructTime and
		/// RewardedStars. Nothing here keeps the static and stored copies in step.
		/// </summary>
		public static int starRespawnTime = 2;
		public static int starSelfDestructTime = 30;
		public static int rewardedStars = 5;
		public static bool lowEnd = true;
		public static bool highEnd = true;

		public static int dynamicRateUs = 0;
		/// <summary>
		/// Booleans are stored as 1 or 0, and any stored value other than 1 reads as false. A
		/// missing key reads as true here, true for isBannerOnFromBack and ShowNewChapterBlip, and
		/// false for ShowNewxCarBlip and ComboPurchased.
		/// </summary>
		public static bool dynamic_rateus {
				get {
						return PlayerPrefs.GetInt ("dynamic_rateus", 1) == 1;
				}
				set {
						PlayerPrefs.SetInt ("dynamic_rateus", value ? 1 : 0);
						PlayerPrefs.Save ();
				}
		}
		public static void ShowRateUsPopUp ()
		{
				// The flag is set before the review prompt is requested and is not saved right
				// away.
				PlayerPrefs.SetInt ("OnceRatePopedUp", 1);
				Debug.Log ("rate is pop up cam,e hehehehehe");
			
				Prime31.EtceteraAndroid.askForReview(0, 1, 24, "Enjoyed Playing High School Driving Test ?", "Please rate us!", false);
		}

		public static bool isBannerOnFromBack {
				get {
						return PlayerPrefs.GetInt ("BannerOnBack", 1) == 1;
				}
				set {
			
						PlayerPrefs.SetInt ("BannerOnBack", value ? 1 : 0);
						PlayerPrefs.Save ();
				}
		}

		public static bool ShowNewxCarBlip {
				get {
						return PlayerPrefs.GetInt ("ShowNewxCarBlip", 0) == 1;
				}
				set {
						PlayerPrefs.SetInt ("ShowNewxCarBlip", value ? 1 : 0);
						PlayerPrefs.Save ();
				}
		}

		public static bool ShowNewChapterBlip {
				get {
						return PlayerPrefs.GetInt ("ShowNewChapterBlip", 1) == 1;
				}
				set {
						PlayerPrefs.SetInt ("ShowNewChapterBlip", value ? 1 : 0);
						PlayerPrefs.Save ();
				}
		}
	
		public static bool ComboPurchased {
				get {
						return PlayerPrefs.GetInt ("Combo", 0) == 1;
				}
				set {
						PlayerPrefs.SetInt ("Combo", value ? 1 : 0);
						PlayerPrefs.Save ();
				}
		}

		public void RestorePurchases ()
		{
		}

		void OnRestorePurchasesFailed (string errMessage)
		{
		}

		void OnRestorePurchasesComplete ()
		{
				Debug.Log ("Store Kit : Restoring complete1");
		}
		// Unlock Shop items
		private void ComboPurchaseSuccess ()
		{
				// The setter saves at once, so the purchase persists across launches.
				ComboPurchased = true;
		}

		public static string currentNotificationText = string.Empty;

		/// <summary>
		/// Only stores the text in the shared static field. ShowNotificationChapter stores it too,
		/// after adding the ChapterUnlocked scene to the scenes already loaded.
		/// </summary>
		public void ShowNotification (string str)
		{
				currentNotificationText = str;
		}


		public static bool homeFromLevelEnd = false;

		public void ShowNotificationChapter (string str)
		{
						Application.LoadLevelAdditive ("ChapterUnlocked");

				currentNotificationText = str;
		}
	
	
		public static string newCarAvailable = "You have unlocked a new car!";
		public static string newChapterAvailabel = "You have unlocked a new chapter!";
		public void OnGameCenter ()
		{
				// The only effect is the alert that isNetConnected shows when offline.
				if (isNetConnected ()) {
				}
		}
	}
