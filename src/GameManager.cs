/*
 * Runs one driving and parking level as a per-frame state machine over AllGameStates. Awake
 * publishes this instance as the static gameManager, loads the HUD scene additively and resets the
 * damage and revive state. Start spawns the chosen car prefab, unless the level is a multi-parking
 * one, and sets up rain, traffic, compass and analytics. Update moves from WAITING to INGAME,
 * where it steers the car and runs the timers. On a loss it offers a revive or loads the GameOver
 * scene; on a win it awards stars and coins, saves them and loads the interim screen. Parked walks
 * allParkings in order and switches to GAMEWIN once no MainParker stays enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using Prime31;
using System;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Static handle assigned in Awake; other scripts reach the running manager through it, and
    /// whichever GameManager wakes last overwrites it.
    /// </summary>
    public static GameManager gameManager;
    /// <summary>
    /// Filled in Awake from the Resources asset FallDown; it is null when that asset is missing or
    /// is not a RuntimeAnimatorController, because the "as" cast yields null.
    /// </summary>
    public RuntimeAnimatorController pedestrianFallDownAnimatorController;

    /// <summary>
    /// Coins credited by the last win; GAMEWIN sets it from CoinCalculator in License mode and from
    /// the per-level PlayerPrefsX arrays in Academy mode.
    /// </summary>
    public int totalCoinEarned;
    public enum allDrives { LEFT_HAND, RIGHT_HAND, ACCELEROMETER, BUTTONS, BUTTONS_RIGHT };

    /// <summary>
    /// Update picks its steering branch from currentDriveLocal: ACCELEROMETER uses device tilt,
    /// BUTTONS uses buttonSensitivity, and any other value reads the on-screen Steering wheel.
    /// </summary>
    public enum allDrivesLocal { STEERING, BUTTONS, ACCELEROMETER }

    /// <summary>
    /// Drives the switch in Update; unless the inspector sets another value it starts at WAITING,
    /// the enum's first member.
    /// </summary>
    public AllGameStates currentGameState;
    /// <summary>
    /// OTHER is the resting state after a win or a non-free-mode loss; in it Update only keeps
    /// raising the car's drag.
    /// </summary>
    public enum AllGameStates { WAITING, INGAME, PAUSED, GAMEWIN, GAMELOSE, REVIVE, OTHER }

    /// <summary>
    /// Seconds left on the clock, recomputed every INGAME frame either from the time since level
    /// load or from the timer field through settimer.
    /// </summary>
    [HideInInspector] public int timeRemaining;
    /// <summary>
    /// Added to the remaining time in the hasTimer branch; with maxTimeInSeconds 120, 30 s since
    /// load and a value of 5, timeRemaining is 95.
    /// </summary>
    [HideInInspector] public int timeToStartGame;

    /// <summary>
    /// Inspector value only: Awake forces it to 4, and Start then replaces it with the spawned
    /// car's Cars.health.
    /// </summary>
    public int maxDamage = 3;
    public int maxTimeInSeconds = 120;

    /// <summary>
    /// Remaining health. Awake and Start reset it to maxDamage, and GAMEWIN turns it into stars:
    /// above 2 gives 3, 2 gives 2, 1 gives 1. GAMELOSE shows the crash message when it is zero or
    /// below.
    /// </summary>
    [HideInInspector]
    public int currentDamage = 5;
    public int notificationTime = 5;

    public allDrives currentDrive;
    public allDrivesLocal currentDriveLocal;
    public bool isFirstLevel;

    [HideInInspector]
    public Rigidbody myCarRigidbody;

    /// <summary>
    /// Parking targets in the order they must be completed; index 0 is the first target, and Awake
    /// reads it, so the array needs at least one element.
    /// </summary>
    public MainParker[] allParkings;
    public GameObject[] levelEndPopupButtons = new GameObject[3];


    /// <summary>
    /// Marker that Start and Parked place 5 units above the current parking target.
    /// </summary>
    public Transform arrow;

    public string startupText;

    /// <summary>
    /// Static end-of-level flag, cleared in Start and set on a win, on a final loss and in TimeUp.
    /// </summary>
    public static bool levelEnd;
    /// <summary>
    /// When true, _displayPointer sends the pointer to AllCarsContainer.allCars[carCounter] instead
    /// of the player's car.
    /// </summary>
    public bool manualSelect;
    public int carCounter;
    public GameObject pointercompass;
    GameObject pointerCar;
    [HideInInspector]
    public GameObject currentParkingspot; //last Parking Spot

    [HideInInspector]
    public VehicleControl myCar;

    [HideInInspector]
    public Steering steer;
    [HideInInspector]
    public Cars curCar;

    public GameObject levelEndPopup;
    public LevelStartDialoguePopup levelStartDialogue;
    public DynamicIcons dynamicIcons;
    /// <summary>
    /// Read from the PlayerPrefs key Car in Start.
    /// </summary>
    private int currentCarNumber;
    public bool isRaining;
    public bool hasTimer;

    /// <summary>
    /// In time-trial mode the countdown runs through settimer, the level is lost when timeRemaining
    /// reaches 0, and every completed park is reported to tt.
    /// </summary>
    public bool isTimetrial;
    public TimeTrail tt;
    /// <summary>
    /// Count of completed parks in a time trial; Parked increments it before passing it on, so the
    /// first park reports 1.
    /// </summary>
    private int successCount;

    public Sprite character;
    public Image AssignCharater;

    AllCarsContainer carsContainer;

    [HideInInspector]
    public int carNumber;

    [HideInInspector]
    public int starCollectedInFreeDrive;

    /// <summary>
    /// Inspector-serializable flags and sprite sets, one of each per companion; only justin starts
    /// as true.
    /// </summary>
    [Serializable]
    public class characterSlect
    {
        public bool olivia;
        public bool micheal;
        public bool Mia;
        public bool justin = true;
        public Sprite[] sp_justin;
        public Sprite[] sp_olivia;
        public Sprite[] sp_micheal;
        public Sprite[] sp_mia;
    }
    public characterSlect CompanionSelect;

    public bool isFreeMode;

    /// <summary>
    /// Time.timeSinceLevelLoad captured when the revive panel opens; REVIVE gives up 6.5 s after
    /// it.
    /// </summary>
    [HideInInspector]
    private float reviveStartTimer;

    /// <summary>
    /// Chooses which lose-screen texts REVIVE and OTHER write onto LevelEnd.loseScreen.
    /// </summary>
    [HideInInspector]
    public bool ignoredRule;
    public bool headlightsON;

    /// <summary>
    /// Private, and only ever set to true in this class, so once GAMELOSE finds no revive option,
    /// later losses in this level skip the revive panel.
    /// </summary>
    private bool reviveUnavailable;

    [HideInInspector]
    public bool addedNewHud;
    [HideInInspector]
    public int HudCounter;

    [HideInInspector]
    public bool hasStartButton;
    public Sprite normalInstructorImage;
    public Sprite happyInstructorImage;
    public Sprite angryInstructorImage;
    public GameObject map;
    public bool hasInstructor;
    /// <summary>
    /// Used in analytics, in the star and unlock PlayerPrefs keys, and as a 1-based index into the
    /// Academy reward arrays (index thisLevelNumber - 1).
    /// </summary>
    public int thisLevelNumber;
    /// <summary>
    /// Level written as unlocked on a win, and also the build index that StartLevelDelayed1 loads.
    /// </summary>
    public int nextLevelNumber;
    /// <summary>
    /// When true, Start spawns no car, so myCar must already be set; checkpoints then call
    /// switchCar.Switch.
    /// </summary>
    public bool multiParkingLevel;
    public SwitchCar switchCar;

    [HideInInspector]
    public int coinsDeductedForSeatBelt;
    [HideInInspector]
    public int coinsDeductedForBlinker;
    [HideInInspector]
    public int coinsDeductedForRoadsigns;
    [HideInInspector]
    public int coinsAddedForBlinkers;
    [HideInInspector]
    public int coinsAddedForSeatBelt;
    [HideInInspector]
    public int coinsAddedForRoadSigns;
    /// <summary>
    /// Steering input for BUTTONS mode; Update scales it by 10 and by a clamped sensitivity entry.
    /// </summary>
    [HideInInspector]
    public float buttonSensitivity;

    enum DOWNLOAD_ASSET_TYPE { PACK_1, PACK_2, PACK_3, ASSET_TYPE_NONE }
    DOWNLOAD_ASSET_TYPE assetType = DOWNLOAD_ASSET_TYPE.ASSET_TYPE_NONE;
	string _Text = "STAY TUNED TO EXPLORE MORE OF CITY WITH YOUR FRIENDS!";

    void Awake()
    {
        // Restarts the camera first, which requires Camera.main to carry a CarCameras component.
        Camera.main.GetComponent<CarCameras>().StartCam();

        // Outside FreeDrive, an unassigned levelStartDialogue falls back to the component on
        // levelEndPopup; dynamicIcons is filled only in that fallback.
        if (RALVENIXGameConstants.GameMode != "FreeDrive")
        {
            if (levelStartDialogue == null)
            {
                levelStartDialogue = levelEndPopup.GetComponent<LevelStartDialoguePopup>();
                dynamicIcons = levelEndPopup.GetComponent<DynamicIcons>();
            }
        }

        // Assigned before the HUD scene is requested, so the static reference is in place by the
        // time that scene's objects start.
        gameManager = this;
        if (AudioManager.aud != null)
        {
            // The in-game track is started only when the AudioManager holds more than one
            // background clip.
            if (AudioManager.aud.BGAudio.Length > 1)
            {
                AudioManager.aud.GameAudio();
            }
        }
        // A spatialBlend of 0 makes this AudioSource fully 2D, so its loudness does not depend on
        // where the camera is.
        GetComponent<AudioSource>().spatialBlend = 0.0f;

		// The HUD arrives additively a little later, which is why Start and Update test
		// UIManager.ui for null before using it.
		SceneManager.LoadScene("HUD", LoadSceneMode.Additive);
		// Health is reset to 4 here; Start later overrides both values with the car's own health.
		maxDamage = 4;
        // Revive count starts from zero on every level load.
        RALVENIXGameConstants.reviveCounter = 0;
        currentDamage = maxDamage;
        RALVENIXGameConstants.gameOverByPedestrian = false;
        gameOver = false;
        // Adds a fresh ControlMusic component every time a level wakes.
        gameObject.AddComponent<ControlMusic>();
		if (isFreeMode) {
			RALVENIXGameConstants.isPlayingFreeDrive = true;
		} else {
			RALVENIXGameConstants.isPlayingFreeDrive = false;
		}

        // Throws if allParkings is empty, since index 0 is read directly.
        currentParkingspot = allParkings[0].gameObject;
        if (GameConstants.constants != null)
        {
            // Only touched when the GameConstants instance exists.
            GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
        }

        pedestrianFallDownAnimatorController = Resources.Load("FallDown") as RuntimeAnimatorController;

    }

    // Use this for initialization
    void Start()

    {



        // Start of the level clock. RALVENIXGameConstants.GetLevelDuration uses it for the
        // level_time analytics events sent on win and loss.
        RALVENIXGameConstants.levelStartTime = System.DateTime.Now;

        // Coin balance before any reward; GAMEWIN and GAMELOSE refresh it again before they change
        // the balance.
        oldCoinsBalance = ScoreManager.GetCoinBalance();
        if (RALVENIXGameConstants.ComboPurchased)
        {
			GAHelper.LogEvent ("all_car_iap_used","car_name", RALVENIXGameConstants.CurrentCar);
        }
        // Free drive uses camera mode 3 and derives freeDriveMode from the loaded scene names: a
        // Day city scene gives Day and a Dusk one gives Dusk, and a later match in the scene list
        // wins.
        if (RALVENIXGameConstants.GameMode == "FreeDrive") {
			GameConstants.camCounter = 3;
			Camera.main.GetComponent<CarCameras>().StartCam();
			for (int i = 0; i < SceneManager.sceneCount; i++) {
				if (SceneManager.GetSceneAt (i).name == "London_City1_Day" || SceneManager.GetSceneAt (i).name == "London_City2_Day") {
					RALVENIXGameConstants.freeDriveMode = "Day";
				}
				if (SceneManager.GetSceneAt (i).name == "London_City1_Dusk" || SceneManager.GetSceneAt (i).name == "London_City2_Dusk") {
					RALVENIXGameConstants.freeDriveMode = "Dusk";
				}
			}
		} else if (RALVENIXGameConstants.GameMode == "License" && RALVENIXGameConstants.gamesCompleted == 0) {
			// Analytics marker for the first License level when no game has been completed yet.
			GAHelper.LogEvent ("ftue","start_level_1",string.Empty);
		}


        // Must exist before the car is spawned, because allCars[0] supplies the spawn position and
        // rotation.
        carsContainer = FindObjectOfType<AllCarsContainer>();
        // Both branches clear the flag, so after Start it is always false.
        if (RALVENIXGameConstants.levelFromWhere)
        {
            RALVENIXGameConstants.levelFromWhere = false;

        }
        else
        {
            RALVENIXGameConstants.levelFromWhere = false;
        }

        if (!multiParkingLevel)
        {

            // Index of the selected car, 0 when the key is absent.
            carNumber = PlayerPrefs.GetInt("Car", 0);
            // PlayerPrefs.GetString returns an empty string for a missing key, so a fresh install
            // spawns the Taxi prefab.
            if (PlayerPrefs.GetString("CurrentCar") == null || PlayerPrefs.GetString("CurrentCar") == string.Empty)
            {
                PlayerPrefs.SetString("CurrentCar", "Taxi");
            }
            // Loads Resources/CarsPrefab/<CurrentCar>; the stored name has to match a prefab
            // there, or Instantiate receives null and throws.
            GameObject spawnedCar = (GameObject)Instantiate(Resources.Load("CarsPrefab/" + PlayerPrefs.GetString("CurrentCar")),
            carsContainer.allCars[0].transform.position, carsContainer.allCars[0].transform.rotation);
            spawnedCar.transform.parent = carsContainer.gameObject.transform;
            // Lifts the spawned car 0.55 units above the placeholder's position.
            spawnedCar.transform.position = new Vector3(spawnedCar.transform.position.x, spawnedCar.transform.position.y + 0.55f, spawnedCar.transform.position.z);
            spawnedCar.SetActive(true);
            myCar = spawnedCar.GetComponent<VehicleControl>();

            // Its steeringWheel transform is what Update rotates to mirror the steer value.
            curCar = spawnedCar.GetComponent<Cars>();

            myCarRigidbody = myCar.GetComponent<Rigidbody>();
        }
        if (isFreeMode)
        {
            // Recorded as "free" in free mode, and as the level number otherwise.
            RALVENIXGameConstants.lastPlayedLevel = "free";
        }
        else
        {
            RALVENIXGameConstants.lastPlayedLevel = thisLevelNumber.ToString();
        }

        // Parents the rain object to myCar so the rain follows the car, now that the car exists.
        if (isRaining)
        {
            // Requires a scene object named Rain, and myCar must be set by now.
            GameObject.Find("Rain").transform.parent = myCar.transform;
        }

        // From here on myCar must be non-null, also in multi-parking levels where the block above
        // did not spawn it.
        maxDamage = myCar.GetComponent<Cars>().health;
        print("Max damage " + maxDamage);

        GameObject traffic = GameObject.Find("TrafficCarsContainer");
        GameObject trafficLights = GameObject.Find("trafficlights");
        GameObject cameraHolder = GameObject.Find("Camera");

        GameObject itsManager = GameObject.Find("iTSManager");
        if (trafficLights == null)
        {
            trafficLights = GameObject.Find("trafficlights (1)");
        }
        // Levels 40 and 42 keep their traffic where it is and disable it at the end of Start
        // instead.
        if (traffic != null && thisLevelNumber != 40 && thisLevelNumber != 42)//Added check for London 1 and London 2 day same day level they are getting unloaded
        {
            Scene trafficScene = SceneManager.CreateScene("traffic");
            SceneManager.MoveGameObjectToScene(traffic, trafficScene);
        }

        print(maxDamage + " health");
        comboPurchased = GameConstants.ComboPurchased;
        // Full health at the start: a car with health 3 that takes no hit wins with three stars.
        currentDamage = maxDamage;

        levelEnd = false;

        if (isFirstLevel)
        {
            Time.timeScale = 1;
        } else
        {
            Time.timeScale = 1;
        }

        // Points the marker at the first parking spot, 5 units above it.
        if (arrow != null)
        {
            arrow.position = new Vector3(allParkings[0].transform.position.x, allParkings[0].transform.position.y + 5, allParkings[0].transform.position.z);
        }

        // Start-screen analytics tag: "pm" for non-free modes, "fd" for free drive.
        if (RALVENIXGameConstants.GameMode != "FreeDrive") {
			GAHelper.LogEvent ("screen", "start_screen", "pm");		
		} else {
			GAHelper.LogEvent ("screen", "start_screen", "fd");
		}

      
        // Persistent total of level starts.
        int playCount = PlayerPrefs.GetInt("playcount", 0);
        PlayerPrefs.SetInt("playcount", playCount + 1);

        Dictionary<string, string> properties = new Dictionary<string, string>();

        int carno = PlayerPrefs.GetInt("Car");
        currentCarNumber = PlayerPrefs.GetInt("Car");

        if (myCar != null)
        {
            properties.Add("Vehicle ", myCar.GetComponent<Cars>().carName);
        }
        // A Pause scene left loaded from before is removed, and time is restored to normal speed.
        if (GetLoadedSceneByName("Pause"))
        {
            SceneManager.UnloadScene("Pause");
            Time.timeScale = 1;
        }


        starsCount = 0;

		gotHitwithAi = false;
    
        // The manager's AudioSource is enabled 2 seconds after Start.
        this.Invoke("StartAudio", 2f);

        // Taken only if the HUD is already up; Update retries from the HUD's steering wheel when
        // this is still null.
        if (UIManager.ui != null)
        {
            steer = UIManager.ui.steering;
        }
        currentParkingspot = allParkings[0].gameObject;

        // Per-level damage counters start at zero, and the global play count goes up by one.
        GameConstants.citydamage = 0;
        GameConstants.signaldemage = 0;
        GameConstants.gameplayCount += 1;


        // The Map object, when present, is cached and hidden at level start.
        if (GameObject.Find("Map") != null)
        {
            map = GameObject.Find("Map");
            map.SetActive(false);
        }


        RALVENIXGameConstants.GamePlayCounter += 1;
        // Stars start at 0, so a level that ends without a win reports none.
        RALVENIXGameConstants.currentStarCount = 0;
        GetCompass();


        // Looks up the first Cars component in the scene; for the five listed police models this
        // manager's audio is lowered to 0.2 volume, otherwise it plays at full volume.
        if (FindObjectOfType<Cars>().carName == "Dodge_Charger_Police" ||
            FindObjectOfType<Cars>().carName == "Ford_Mustang_1969_PoliceCar" ||
            FindObjectOfType<Cars>().carName == "Hummer_H3_PoliceCar" ||
            FindObjectOfType<Cars>().carName == "GMC_Yukov_PoliceCar" ||
            FindObjectOfType<Cars>().carName == "Lamborghini_PoliceCar")
        {
            GetComponent<AudioSource>().volume = 0.2f;
        }
        else
        {
            GetComponent<AudioSource>().volume = 1;
        }

        // These two levels need both iTSManager and TrafficCarsContainer in the scene, since both
        // are dereferenced without a null check.
        if (thisLevelNumber == 40 || thisLevelNumber == 42)
        {
            itsManager.SetActive(false);
            traffic.SetActive(false);
        }
    }    //Start End

    /// <summary>
    /// Finds and caches the Compass once, then deactivates and reactivates its GameObject, which
    /// runs its OnDisable and OnEnable callbacks again, if it defines them.
    /// </summary>
    public void GetCompass()
    {
        if (tempCompass == null)
        {
            tempCompass = FindObjectOfType<Compass>();
        }
        if (tempCompass != null)
        {
            tempCompass.gameObject.SetActive(false);
            tempCompass.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Compass cache shared by GetCompass and Parked.
    /// </summary>
    Compass tempCompass;

    /// <summary>
    /// Restarts the camera and loads the HUD scene additively.
    /// </summary>
    void RotateCamMission()
    {
        Camera.main.GetComponent<CarCameras>().StartCam();
        Application.LoadLevelAdditive("HUD");
    }
    /// <summary>
    /// Clears any other pending StartAudio invokes, then enables the AudioSource that starts muted
    /// until this call.
    /// </summary>
    void StartAudio()
    {
        CancelInvoke("StartAudio");
        this.gameObject.GetComponent<AudioSource>().enabled = true;

    }

    /// <summary>
    /// Per-frame state machine; only INGAME reads input, and win, loss and revive move the level
    /// toward its end scenes.
    /// </summary>
    void Update()
    {
        switch (currentGameState)
        {
            case AllGameStates.WAITING:
                // The first touch or left click leaves WAITING.
                if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
                {
                    currentGameState = AllGameStates.INGAME;
                }
                break;
            case AllGameStates.INGAME:
                // Tilt is squared while keeping its sign, giving finer control near level: an x of
                // 0.5 becomes 0.25, doubled to 0.5 when the chosen sensitivity entry is 1.
                if (currentDriveLocal == allDrivesLocal.ACCELEROMETER)
                {

                    if (myCar != null)
                    {
						myCar.CarSteer(Input.acceleration.x * Mathf.Abs(Input.acceleration.x) * RALVENIXGameConstants.sensitivity[RALVENIXGameConstants.tiltSensitivity] * 2f);
                    }


                    // Mirrors the steer value onto the wheel model at 200 degrees per unit, with
                    // the sign inverted.
                    if (curCar != null && curCar.steeringWheel != null)
                    {
                        curCar.steeringWheel.localEulerAngles = new Vector3(curCar.steeringWheel.localEulerAngles.x,
                            curCar.steeringWheel.localEulerAngles.y,
                            -myCar.steer * 200f);

                    }
                }
                else if (currentDriveLocal == allDrivesLocal.BUTTONS)
                {
                    if (myCar != null)
                    {
						int sensitivityIndex = 0;
						// The index is capped at 4 here, so the sensitivity table needs at least
						// five entries; the other two branches index it without a cap.
						if (RALVENIXGameConstants.tiltSensitivity >= 4) {
							sensitivityIndex = 4;
						} else {
							sensitivityIndex = RALVENIXGameConstants.tiltSensitivity;
						}
						// Lerp with t = 2 * deltaTime yields a frame-dependent share of
						// buttonSensitivity * 10; at 60 fps, with a sensitivity of 1, that is
						// about 0.33 of the button value each frame.
						myCar.CarSteer(Mathf.Lerp(0, buttonSensitivity * 10f, 2f * Time.deltaTime) * RALVENIXGameConstants.sensitivity[sensitivityIndex]);
                        if (curCar != null && curCar.steeringWheel != null)
                        {
                            curCar.steeringWheel.localEulerAngles = new Vector3(curCar.steeringWheel.localEulerAngles.x,
                            curCar.steeringWheel.localEulerAngles.y,
                            -myCar.steer * 200f);
                            // Past 180 degrees either way, the wheel model is set to exactly 200
                            // or -200 degrees.
                            if (myCar.steer * 200f > 180)
                            {
                                curCar.steeringWheel.localEulerAngles = new Vector3(curCar.steeringWheel.localEulerAngles.x,
                            curCar.steeringWheel.localEulerAngles.y, 200);
                            }

                            if (myCar.steer * 200f < -180)
                            {
                                curCar.steeringWheel.localEulerAngles = new Vector3(curCar.steeringWheel.localEulerAngles.x,
                            curCar.steeringWheel.localEulerAngles.y, -200);
                            }
                        }

                    }
                }
                else
                {
                    // Looks for the Steering component again, because the additive HUD may not
                    // have existed when Start ran.
                    if (steer == null)
                    {
                        if (UIManager.ui != null)
                        {
                            steer = UIManager.ui.steeringWheel.GetComponent<Steering>();
                        }
                    }
                    if (myCar != null && steer != null)
                    {
						myCar.CarSteer(steer.GetAngle() * RALVENIXGameConstants.sensitivity[RALVENIXGameConstants.tiltSensitivity]);
                    }
                }

                // Zero drag every driving frame undoes the heavy drag applied during revive and
                // after the level ends.
                if (myCarRigidbody != null)
                {
                    myCarRigidbody.drag = 0;
                    myCarRigidbody.angularDrag = 0;
                }

                // A macOS Unity Editor shortcut: Left Shift wins the level at once.
                if (Application.platform == RuntimePlatform.OSXEditor && Input.GetKeyDown(KeyCode.LeftShift))
                {
                    UIManager.ui.HideGoodText();
                    GameData.levelWon = true;
                    currentGameState = AllGameStates.GAMEWIN;
                    levelEnd = true;
                }
                if (UIManager.ui != null && myCar != null)
                {
                    // Speed is converted with Convert.ToInt16, which rounds and throws
                    // OverflowException above 32767.
                    UIManager.ui.UpdateSpeed(Convert.ToInt16(myCar.speed));
                }

                // Timed levels that are not time trials count down from level load; all other
                // cases, untimed levels included, advance the timer field through settimer.
                if (hasTimer && !isTimetrial)
                {
                    timeRemaining = maxTimeInSeconds - (int)Time.timeSinceLevelLoad + timeToStartGame;



                }
                else
                {
                    settimer();
                }

                if (UIManager.ui != null)
                {
                    if (isTimetrial)
                    {
                        UIManager.ui.timer.text = timeRemaining.ToString();

                    }
                }

                // Only time trials lose when the clock runs out here.
                if (timeRemaining <= 0 && isTimetrial)
                {
                    currentGameState = AllGameStates.GAMELOSE;
                }

                break;

            case AllGameStates.GAMELOSE:
                oldCoinsBalance = ScoreManager.GetCoinBalance();
                if (UIManager.ui.map != null)
                {
                    UIManager.ui.map.SetActive(false);
                }
                // Zero or negative health sets the revive popup text to the crash message.
                if (gameManager.currentDamage <= 0)
                {
                    UIManager.ui.UpdateRevivePopup("Oops! you crashed your car.");
                }

                // A revive is impossible when no rewarded video is ready and the stored coin
                // balance is below Revive_Coins_1.
                if (IronSource.Agent.isRewardedVideoAvailable() == false && Prime31.P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE,0) < RALVENIXGameConstants.Revive_Coins_1)
				{
                    reviveUnavailable = true;
                }
                if (!reviveUnavailable)
                {
					print("should show revive screen");
					// Opens the revive offer: the car is frozen with heavy drag, inputs are
					// released, the start time is stamped and the state becomes REVIVE.
					Time.timeScale = 1;
                    UIManager.ui.UpdateRevivePanel(IronSource.Agent.isRewardedVideoAvailable());
                    if (myCarRigidbody != null)
                    {
                        myCarRigidbody.velocity = Vector3.zero;
                        myCarRigidbody.angularVelocity = Vector3.zero;
                        myCarRigidbody.drag = 250;
                        myCarRigidbody.angularDrag = 200;
                        UIManager.ui.Accelerator(0.0f);
                        UIManager.ui.Brake(0.0f);
                    }
                    reviveStartTimer = Time.timeSinceLevelLoad;
                    UIManager.ui.ShowRevivePanel(true);
                    currentGameState = AllGameStates.REVIVE;

                    UIManager.ui.HideNotificationPanel();
                    // Returning here skips the analytics and the GameOver load at the end of this
                    // case, so the scene stays up while the revive panel waits.
                    return;
                }
                else
                {
                    // No revive possible: the level ends, the car's sound and the on-screen UI are
                    // shut off, and the next button is disabled.
                    gameOver = true;
                    UIManager.ui.ShowRevivePanel(false);
                    levelEnd = true;
                    myCar.GetComponent<AudioSource>().enabled = false;
                    UIManager.ui.HideOnScreenUI();
                    UIManager.ui.nextButton.interactable = false;
                    UIManager.ui.HideNotificationPanel();
                    RALVENIXGameConstants.Level_win_lose = false;
                    UIManager.ui.UpdateStars(0);

                    if (GameObject.Find("Rate us Button") != null)
                    {
                        GameObject.Find("Rate us Button").SetActive(false);
                    }

                    Dictionary<string, string> properties = new Dictionary<string, string>();

                    properties.Add("Vehicle ", FindObjectOfType<Cars>().carName.ToString());

                    // Remaining health picks the trainer popup label: 2 is the first crash, 1 the
                    // second and 0 the third.
                    if (currentDamage == 2)
                    {
                        properties.Add("Trainer pop up", "Be Careful(1st Crash)");
                    }
                    else if (currentDamage == 1)
                    {
                        properties.Add("Trainer pop up", "Warning (2nd Crash)"); 
                    }
                    else if (currentDamage == 0)
                    {
                        properties.Add("Trainer pop up", "(3rd Crash)");
                    }


                    // In the listed modes and in free mode the loss reason is the two damage
                    // counters, so signaldemage 1 and citydamage 2 give "1+2".
                    if (GameConstants.constants.currentMode == GameConstants.Modes.City_test || GameConstants.constants.currentMode == GameConstants.Modes.Snow || GameConstants.constants.currentMode == GameConstants.Modes.Rain || isFreeMode ||
                        GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs)
                    {
                        properties.Add("Reason to lose ", GameConstants.signaldemage.ToString() + "+" + GameConstants.citydamage.ToString());
                    }
                    else if (timeRemaining <= 0 && hasTimer)
                    {
                        properties.Add("Reason to lose ", "Out of time");
                    }
                    else
                    {
                        properties.Add("Reason to lose ", "Damage");
                    }

                    // Camera modes 0 and 3 both report the third-person view.
                    if (GameConstants.camCounter == 1)
                    {
                        properties.Add("Camera view ", "Dash view");
                    }
                    else if (GameConstants.camCounter == 2)
                    {
                        properties.Add("Camera view ", "Bonnet view");
                    }
                    else if (GameConstants.camCounter == 3)
                    {
                        properties.Add("Camera view ", "Third person view");
                    }
                    else if (GameConstants.camCounter == 4)
                    {
                        properties.Add("Camera view ", "Reverse view");
                    }
                    else if (GameConstants.camCounter == 0)
                    {
                        properties.Add("Camera view ", "Third person view");
                    }


                    // Free mode stays in GAMELOSE; other modes move to OTHER.
                    if (isFreeMode) {
                        properties.Add("Duration", GetDuration());
                    } else {
                        currentGameState = AllGameStates.OTHER;
                    }
                }
                // Reached only on the no-revive path, because the revive path returned above.
                RALVENIXGameConstants.Level_win_lose = false;
                GAHelper.LogEvent("level_time", "seconds", (int)RALVENIXGameConstants.GetLevelDuration());
				GAHelper.LogEvent("level_time", "chapter_name", RALVENIXGameConstants.GameMode != "FreeDrive" ? "pm" : "fd");
				GAHelper.LogEvent("level_time", "levelNumber", thisLevelNumber);

                // A single-mode load replaces every loaded scene, the additive HUD included.
                SceneManager.LoadScene("GameOver");
                break;

            case AllGameStates.GAMEWIN:
            {
                // GAMEWIN runs once: it moves to OTHER at its end, after awarding stars and coins.
                gameOver = true;
                if (UIManager.ui.map != null)
                {
                    UIManager.ui.map.SetActive(false);
                }
                // Achievement progress counts level 1 wins taken without losing any health.
                if (thisLevelNumber == 1 && currentDamage == maxDamage)
                {
                    RALVENIXGameConstants.winCounterforAchiv += 1;
                }

                RALVENIXGameConstants.Level_win_lose = true;

                oldCoinsBalance = ScoreManager.GetCoinBalance();


                // The highest unlocked level only ever rises.
                if (nextLevelNumber > PlayerPrefs.GetInt("LastUnlockedLevel"))
                {
                    PlayerPrefs.SetInt("LastUnlockedLevel", nextLevelNumber);
                }
                PlayerPrefs.Save();

                Debug.Log("DayCount: " + DateMaster.instance.returnDays());
                // Win counters for Rate Us exist only for days 1 to 3; any other day count changes
                // nothing.
                int day = (int)DateMaster.instance.returnDays();
                switch (day)
                {
                    case 1: RALVENIXGameConstants.RateUs_3_StarCountDay_1 += 1;
                        break;
                    case 2: RALVENIXGameConstants.RateUs_3_StarCountDay_2 += 1;
                        break;
                    case 3: RALVENIXGameConstants.RateUs_3_StarCountDay_3 += 1;
                        break;
                }


                // Stars come from remaining health; at 0 health currentStarCount stays at the 0
                // set in Start. Three-star wins on levels 1 to 3 raise firstThreeLevelStarCounter
                // to that level number.
                if (currentDamage > 2)
                {
                    RALVENIXGameConstants.currentStarCount = 3;

                    if (thisLevelNumber == 1 && RALVENIXGameConstants.firstThreeLevelStarCounter < 1)
                    {
                        RALVENIXGameConstants.firstThreeLevelStarCounter = 1;
                    }

                    if (thisLevelNumber == 2 && RALVENIXGameConstants.firstThreeLevelStarCounter < 2)
                    {
                        RALVENIXGameConstants.firstThreeLevelStarCounter = 2;
                    }

                    if (thisLevelNumber == 3 && RALVENIXGameConstants.firstThreeLevelStarCounter < 3)
                    {
                        RALVENIXGameConstants.firstThreeLevelStarCounter = 3;
                    }

                }
                else if (currentDamage == 2)
                {
                    RALVENIXGameConstants.currentStarCount = 2;
                }
                else if (currentDamage == 1)
                {
                    RALVENIXGameConstants.currentStarCount = 1;
                }

                // Best star count stored earlier for this level, or 0 if none.
                int oldStarCount = 0;
                int[] starCountLicense1;
                int[] starCountLicense2;
                int[] starCountLicense3;
                int[] starCountLicenseBonus;

                int[] starCountAcademy1;
                int[] starCountAcademy2;
                int[] starCountAcademy3;
                int[] starCountAcademyBonus;

                // In License mode the coins come from CoinCalculator for the current car and star
                // count. Every sub-branch credits that full amount as bonus; they differ only in
                // isLevelRewarded, which is true when this run beats the stored best.
                if (RALVENIXGameConstants.GameMode == "License")
                {
                    oldStarCount = PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "License_1_" + gameManager.thisLevelNumber, 0);
                    starCountLicense1 = PlayerPrefsX.GetIntArray("license_test_star_1");
                    starCountLicense2 = PlayerPrefsX.GetIntArray("license_test_star_2");
                    starCountLicense3 = PlayerPrefsX.GetIntArray("license_test_star_3");
                    starCountLicenseBonus = PlayerPrefsX.GetIntArray("license_test_bonus");
                    if (currentDamage > 2)
                    {
                        totalCoinEarned = CoinCalculator.LevelEndCoins(PlayerPrefs.GetString("CurrentCar"), 3);
                        if (oldStarCount == 3)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
							// Credits the reward by reading the current balance and storing
							// balance plus reward.
							P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 2)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
							P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
							P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
							P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                    }
                    else if (currentDamage == 2)
                    {
                        totalCoinEarned = CoinCalculator.LevelEndCoins(PlayerPrefs.GetString("CurrentCar"), 2);
                        if (oldStarCount >= 2)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
							P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
							P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
							P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                    }
                    else if (currentDamage == 1)
                    {
                        totalCoinEarned = CoinCalculator.LevelEndCoins(PlayerPrefs.GetString("CurrentCar"), 1);
                        if (oldStarCount >= 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
							P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
							P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                    }
                }
                else if (RALVENIXGameConstants.GameMode == "Academy")
                {
                    // Academy rewards pay the per-star coins for each star newly earned and the
                    // level bonus once per star. With 3 stars, a stored best of 1, star2 20, star3
                    // 30 and bonus 10, the total is 80, of which 50 is rewarded and 30 is bonus.
                    oldStarCount = PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "Level_1_" + gameManager.thisLevelNumber, 0);
                    Debug.Log("oldStarCount: " + oldStarCount);
                    Debug.Log("currentStarCount " + RALVENIXGameConstants.currentStarCount);
                    // Each array needs at least thisLevelNumber entries, since the branches below
                    // index them with thisLevelNumber - 1.
                    starCountAcademy1 = PlayerPrefsX.GetIntArray("academy_star_1");
                    starCountAcademy2 = PlayerPrefsX.GetIntArray("academy_star_2");
                    starCountAcademy3 = PlayerPrefsX.GetIntArray("academy_star_3");
                    starCountAcademyBonus = PlayerPrefsX.GetIntArray("academy_bonus");

                    if (currentDamage > 2)
                    {
                        if (oldStarCount == 3)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            totalCoinEarned = 3 * starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 2)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            totalCoinEarned = starCountAcademy3[gameManager.thisLevelNumber - 1] + 3 * starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.bonusCoinsEarned = 3 * starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.rewardedCoinsEarned = starCountAcademy3[gameManager.thisLevelNumber - 1];
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            totalCoinEarned = starCountAcademy2[gameManager.thisLevelNumber - 1] + starCountAcademy3[gameManager.thisLevelNumber - 1] + 3 * starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.bonusCoinsEarned = 3 * starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.rewardedCoinsEarned = starCountAcademy2[gameManager.thisLevelNumber - 1] + starCountAcademy3[gameManager.thisLevelNumber - 1];
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            totalCoinEarned = starCountAcademy1[gameManager.thisLevelNumber - 1] + starCountAcademy2[gameManager.thisLevelNumber - 1] + starCountAcademy3[gameManager.thisLevelNumber - 1] + 3 * starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.bonusCoinsEarned = 3 * starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.rewardedCoinsEarned = starCountAcademy1[gameManager.thisLevelNumber - 1] + starCountAcademy2[gameManager.thisLevelNumber - 1] + starCountAcademy3[gameManager.thisLevelNumber - 1];
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                    }
                    else if (currentDamage == 2)
                    {
                        if (oldStarCount >= 2)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            totalCoinEarned = 2 * starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            totalCoinEarned = starCountAcademy2[gameManager.thisLevelNumber - 1] + 2 * starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.bonusCoinsEarned = 2 * starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.rewardedCoinsEarned = starCountAcademy2[gameManager.thisLevelNumber - 1];
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            totalCoinEarned = starCountAcademy2[gameManager.thisLevelNumber - 1] + starCountAcademy1[gameManager.thisLevelNumber - 1] + 2 * starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.bonusCoinsEarned = 2 * starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.rewardedCoinsEarned = starCountAcademy2[gameManager.thisLevelNumber - 1] + starCountAcademy1[gameManager.thisLevelNumber - 1];
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                    }
                    else if (currentDamage == 1)
                    {
                        if (oldStarCount >= 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;
                            totalCoinEarned = starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;
                            totalCoinEarned = starCountAcademy1[gameManager.thisLevelNumber - 1] + starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.bonusCoinsEarned = starCountAcademyBonus[gameManager.thisLevelNumber - 1];
                            RALVENIXGameConstants.rewardedCoinsEarned = starCountAcademy1[gameManager.thisLevelNumber - 1];
                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);
                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                    }
                }

                if (RALVENIXGameConstants.GameMode == "License")
                {
                    // The stored best is rewritten when this run equals or beats it, and a worse
                    // run leaves it unchanged.
                    if (RALVENIXGameConstants.currentStarCount >= oldStarCount)
                    {
                        P31Prefs.setInt(RALVENIXGameConstants.KEY_LEVELSTARS + "License_1_" + gameManager.thisLevelNumber, RALVENIXGameConstants.currentStarCount);
                        Debug.Log("Score: " + ScoreManager.GetStarsFor(thisLevelNumber));
                    }
                }
                else if (RALVENIXGameConstants.GameMode == "Academy")
                {
                    if (RALVENIXGameConstants.currentStarCount >= oldStarCount)
                    {
                        P31Prefs.setInt(RALVENIXGameConstants.KEY_LEVELSTARS + "Level_1_" + gameManager.thisLevelNumber, RALVENIXGameConstants.currentStarCount);
                    }
                }

                // Marks the HUD as being in the won state.
                UIManager.ui.bGameWon = true;

                if (RALVENIXGameConstants.GameMode == "License")
                {
                    // The unlock flag for nextLevelNumber is written under the key prefix of the
                    // current mode.
                    PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "License_1_" + gameManager.nextLevelNumber, 1);
                    Debug.Log("game win " + PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "License_1_" + gameManager.nextLevelNumber));
                }

                else if (RALVENIXGameConstants.GameMode == "Academy")
                {
                    PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_" + gameManager.nextLevelNumber, 1);
                    Debug.Log("game win " + PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_" + gameManager.nextLevelNumber));
                }

                // Flushes PlayerPrefs, including the unlock written just above.
                SaveUnlockedCars();

                UIManager.ui.HideNotificationPanel();
                Dictionary<string, string> properties = new Dictionary<string, string>();
                properties.Add("Vehicle ", FindObjectOfType<Cars>().carName.ToString());

                // The camera view label also depends on whether CarCameras is using its back
                // camera; combinations not listed add no label.
                if (GameConstants.camCounter == 1)
                {
                    properties.Add("Camera view ", "Dash view");
                }
                else if (GameConstants.camCounter == 2)
                {
                    properties.Add("Camera view ", "Bonnet view");
                }
                else if (GameConstants.camCounter == 3 && Camera.main.GetComponent<CarCameras>().isBackCam)
                {
                    properties.Add("Camera view ", "Third person view");
                }
                else if (GameConstants.camCounter == 4 && !Camera.main.GetComponent<CarCameras>().isBackCam)
                {
                    properties.Add("Camera view ", "Reverse view");
                }
                else if (GameConstants.camCounter == 0 && Camera.main.GetComponent<CarCameras>().isBackCam)
                {
                    properties.Add("Camera view ", "Third person view");
                }
                else if (GameConstants.camCounter == 0 && !Camera.main.GetComponent<CarCameras>().isBackCam)
                {
                    properties.Add("Camera view ", "Reverse view");
                }

                UIManager.ui.HideOnScreenUI();

                // Clears the revive-used flag after a win in License or Academy mode.
                if (RALVENIXGameConstants.GameMode == "License")
                {
                    if (RALVENIXAdHelper.GA_ReviveUsed)
                    {
                        RALVENIXAdHelper.GA_ReviveUsed = false;
                    }
                }
                else if (RALVENIXGameConstants.GameMode == "Academy")
                {
                    if (RALVENIXAdHelper.GA_ReviveUsed)
                    {
                        RALVENIXAdHelper.GA_ReviveUsed = false;
                    }
                }

                // Moves to OTHER first so this win branch cannot run again on the next frame, then
                // logs and leaves through LevelEndPopup.
                currentGameState = AllGameStates.OTHER;
                RALVENIXGameConstants.Level_win_lose = true;
                LevelEndPopup();

                 break;
            }

            case AllGameStates.REVIVE:
                // Keeps time at normal speed for as long as the revive panel is shown.
                Time.timeScale = 1;
                if (ignoredRule)
                {

                    // LevelEnd.loseScreen needs Text components on children 0, 1 and 3. A
                    // rule-based loss in Road_Signs mode reads RETRY! and FOLLOW THE RULES!; any
                    // other loss reads CRASHED! and TOO MANY ACCIDENTS!
                    LevelEnd endLevel = FindObjectOfType<LevelEnd>();
                    if (GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs && endLevel != null)
                    {
                        endLevel.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "RETRY!";
                        endLevel.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                        endLevel.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "FOLLOW THE RULES!";
                        endLevel.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(0.8f, 0.8f);
                    }
                    else if (endLevel != null)
                    {
                        endLevel.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                        endLevel.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "CRASHED!";
                        endLevel.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "TOO MANY ACCIDENTS!";
                        endLevel.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(0.8f, 0.8f);
                    }
                }
                else
                {
                    LevelEnd endLevel = FindObjectOfType<LevelEnd>();
                    if (endLevel != null)
                    {
                        endLevel.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                        endLevel.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "CRASHED!";
                        endLevel.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "TOO MANY ACCIDENTS!";
                        endLevel.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(0.8f, 0.8f);
                    }
                }

                // Drag climbs by 100 per second while it is below 250; here myCarRigidbody must be
                // non-null.
                if (myCarRigidbody.drag < 250f)
                {
                    myCarRigidbody.drag += Time.deltaTime * 100;
                    myCarRigidbody.angularDrag += Time.deltaTime * 100;
                }
                Time.timeScale = 1;

                // With no revive taken 6.5 s after the panel opened (opened at 40 s, expired past
                // 46.5 s), the loss is logged and the GameOver scene is loaded.
                if (Time.timeSinceLevelLoad > reviveStartTimer + 6.5f)
                {
                    RALVENIXGameConstants.Level_win_lose = false;
                    currentGameState = AllGameStates.GAMELOSE;
                    AudioManager.aud.LevelLose();

                    GAHelper.LogEvent("level_time","seconds",(int)RALVENIXGameConstants.GetLevelDuration());
					GAHelper.LogEvent("level_time","chapter_name", RALVENIXGameConstants.GameMode != "FreeDrive" ? "pm" : "fd");
					GAHelper.LogEvent("level_time","levelNumber", gameManager.thisLevelNumber);
                    SceneManager.LoadScene("GameOver");
                }
                break;

            case AllGameStates.OTHER:
                // After the level ends, drag climbs by 100 per second from 0 up to 250, which
                // takes 2.5 s and brings the car to a stop.
                if (myCarRigidbody.drag < 250f)
                {

                    if (ignoredRule)
                    {
                        // Unlike REVIVE, this branch does not check endLevel for null, so a
                        // rule-based loss needs a LevelEnd in the scene.
                        LevelEnd endLevel = FindObjectOfType<LevelEnd>();
                        if (GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs)
                        {
                            endLevel.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "RETRY!";
                            endLevel.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                            endLevel.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "FOLLOW THE RULES!";
                            endLevel.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(0.8f, 0.8f);
                        }
                        else
                        {

                            endLevel.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                            endLevel.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "CRASHED!";
                            endLevel.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "TOO MANY ACCIDENTS!";
                            endLevel.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(0.8f, 0.8f);
                        }
                    }
                    else
                    {

                        LevelEnd endLevel = FindObjectOfType<LevelEnd>();
                    }

                    myCarRigidbody.drag += Time.deltaTime * 100;
                    myCarRigidbody.angularDrag += Time.deltaTime * 100;
                }


                break;

        }
    }

    /// <summary>
    /// Sends the level-time and level-end analytics events, then replaces the level with the
    /// interim screen.
    /// </summary>
    public void LevelEndPopup()
    {
		GAHelper.LogEvent("level_time","seconds",(int)RALVENIXGameConstants.GetLevelDuration());
		GAHelper.LogEvent("level_time","chapter_name", RALVENIXGameConstants.GameMode != "FreeDrive" ? "pm" : "fd");
		GAHelper.LogEvent("level_time","levelNumber", thisLevelNumber);
		GAHelper.LogEvent("level_end_info","chapter_name", "pm");
		GAHelper.LogEvent("level_end_info","level", thisLevelNumber);
        ShowInterimScreen();
    }

    public void ShowInterimScreen()
    {
        // A single-mode load, so the level and the HUD are unloaded.
        SceneManager.LoadScene("InterimScreen");
    }



    /// <summary>
    /// Increments the persistent achievement counter and returns it in a one-entry dictionary: a
    /// stored 4 is saved as 5 and returned as "5".
    /// </summary>
    public Dictionary<string, string> achievementcount()
    {
        int achvcount = PlayerPrefs.GetInt("achievementcount");
        PlayerPrefs.SetInt("achievementcount", achvcount + 1);
        Dictionary<string, string> achvproperties = new Dictionary<string, string>();


        achvproperties.Add("Properties:", PlayerPrefs.GetInt("achievementcount").ToString());

        return achvproperties;
    }

    /// <summary>
    /// On any pause or resume the accelerator is released, so the car does not keep driving.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (UIManager.ui != null)
        {
            UIManager.ui.Accelerator(0f);
        }
    }

    /// <summary>
    /// Buckets a star count for reporting: 0, then steps of three up to 9 and steps of five up to
    /// 40; anything else, a negative count included, gives "40+".
    /// </summary>
    string GetCollectedStarsRange(int tempCollectedStars)
    {
        if (tempCollectedStars == 0)
        {
            return "0";
        }
        if (tempCollectedStars >= 1 && tempCollectedStars <= 3)
        {
            return "1 - 3";
        }
        if (tempCollectedStars >= 4 && tempCollectedStars <= 6)
        {
            return "4 - 6";
        }
        if (tempCollectedStars >= 7 && tempCollectedStars <= 9)
        {
            return "7 - 9";
        }
        if (tempCollectedStars >= 10 && tempCollectedStars <= 15)
        {
            return "10 - 15";
        }
        if (tempCollectedStars >= 16 && tempCollectedStars <= 20)
        {
            return "16 - 20";
        }
        if (tempCollectedStars >= 21 && tempCollectedStars <= 25)
        {
            return "21 - 25";
        }
        if (tempCollectedStars >= 26 && tempCollectedStars <= 30)
        {
            return "26 - 30";
        }
        if (tempCollectedStars >= 31 && tempCollectedStars <= 35)
        {
            return "31 - 35";
        }
        if (tempCollectedStars >= 36 && tempCollectedStars <= 40)
        {
            return "36 - 40";
        }
        else
        {
            return "40+";
        }
    }

    int totalstarsachieved()
    {
        // Returns 0 whatever the state.
        return 0;
    }

    /// <summary>
    /// Called with an index into allParkings. A spot completes only in order: index 0, or a spot
    /// whose predecessor is already disabled. Completing it activates the next spot and deactivates
    /// the current one. A normal park needs the car nearly stopped, while a checkpoint is taken at
    /// any speed. The win check runs on every INGAME call.
    /// </summary>
    public void Parked(int parkingNumber, string message, bool isCheckpoint)
    {
		// Recorded even when the level is no longer in INGAME.
		currentParkingNumber = parkingNumber;

        if (tempCompass == null)
        {
            tempCompass = FindObjectOfType<Compass>();
        }


        bool gameWin = true;

        if (currentGameState == AllGameStates.INGAME)
        {
            // Below 0.2 units per second counts as parked; a non-checkpoint call while moving
            // changes nothing, apart from the win check below.
            if ((myCarRigidbody.velocity.magnitude < 0.2f) && (!isCheckpoint))
            {
                if (parkingNumber == 0)
                {
                    allParkings[parkingNumber].enabled = false;
                    UIManager.ui.ShowGoodText();
                }
                else
                {
                    // Enforces the order: parking 2 completes only once parking 1 has been
                    // disabled.
                    if (allParkings[parkingNumber - 1].enabled == false)
                    {
                        allParkings[parkingNumber].enabled = false;
                        UIManager.ui.ShowGoodText();
                    }
                }

                // An empty message shows no notification.
                if (message != string.Empty)
                {
                    UIManager.ui.ShowNotificationPanel(message, true);
                }

                // The last spot has no successor, so completing it only leaves the win check.
                if (parkingNumber < allParkings.Length - 1)
                {
                    if (allParkings[parkingNumber].enabled == false && allParkings[parkingNumber + 1].enabled == true)
                    {
                        if (arrow != null)
                        {
                            arrow.position = new Vector3(allParkings[parkingNumber + 1].transform.position.x,
                                allParkings[parkingNumber + 1].transform.position.y + 5,
                                allParkings[parkingNumber + 1].transform.position.z);
                        }

                        allParkings[parkingNumber + 1].gameObject.SetActive(true);

                        currentParkingspot = allParkings[parkingNumber + 1].gameObject;

                        // Switching enabled off and on runs the compass's OnDisable and OnEnable
                        // callbacks again, if it defines them, now that the target has changed.
                        if (tempCompass != null)
                        {
                            tempCompass.enabled = false;
                            tempCompass.enabled = true;
                        }

                        if (isTimetrial)
                        {
                            // successCount is incremented before the call, so the first completed
                            // park reports 1.
                            tt.carchanging(successCount = successCount + 1);
                        }

                        // A reverse-parking spot points the car's pointer at its compass
                        // reference, or at the spot itself when no reference is set.
                        compassReference = allParkings[parkingNumber + 1].GetComponent<MainParker>().refrence_for_compass;

                        if (allParkings[parkingNumber + 1].GetComponent<MainParker>().showReversePointer)
                        {
                            if (compassReference != null)
                            {
                                _displayPointer(compassReference.transform);
                            }
                            else
                            {
                                Debug.Log("No tranform object has been found for compass");
                                _displayPointer(allParkings[parkingNumber + 1].gameObject.transform);
                            }
                        }

                        if (parkingNumber != allParkings.Length)
                        {
                            allParkings[parkingNumber].gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                // Checkpoints follow the same in-order rule and advance the target, but skip the
                // speed test and the good-parking text.
                if (isCheckpoint)
                {
                    if (tempCompass != null)
                    {
                        tempCompass.enabled = false;
                        tempCompass.enabled = true;
                    }

                    if (parkingNumber == 0)
                    {
                        allParkings[parkingNumber].enabled = false;

                    }
                    else
                    {
                        if (allParkings[parkingNumber - 1].enabled == false)
                        {
                            allParkings[parkingNumber].enabled = false;
                        }
                    }
                    if (multiParkingLevel)
                    {
                        // In multi-parking levels each checkpoint hands control to switchCar.
                        switchCar.Switch();
                    }

                    if (message != string.Empty)
                    {
                        UIManager.ui.ShowNotificationPanel(message, true);
                    }

                    if (parkingNumber < allParkings.Length - 1)
                    {
                        if (allParkings[parkingNumber].enabled == false && allParkings[parkingNumber + 1].enabled == true)
                        {
                            if (arrow != null)
                            {
                                arrow.position = new Vector3(allParkings[parkingNumber + 1].transform.position.x,
                                    allParkings[parkingNumber + 1].transform.position.y + 5,
                                    allParkings[parkingNumber + 1].transform.position.z);
                            }

                            allParkings[parkingNumber + 1].gameObject.SetActive(true);

                            currentParkingspot = allParkings[parkingNumber + 1].gameObject;

                            if (parkingNumber != allParkings.Length)
                            {
                                allParkings[parkingNumber].gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }

            // Any MainParker still enabled blocks the win, so every spot must have been completed.
            for (int i = 0; i < allParkings.Length; i++)
            {
                if (allParkings[i].enabled == true)
                {
                    gameWin = false;
                }
            }

            if (gameWin)
            {
                // The win is handled by GAMEWIN on the next Update.
                UIManager.ui.HideGoodText();
                GameData.levelWon = true;
                currentGameState = AllGameStates.GAMEWIN;
                levelEnd = true;
            }
        }
    }


    /// <summary>
    /// Adds the frame time to timer and truncates it: with maxTimeInSeconds 120 and timer 30.7,
    /// timeRemaining is 90.
    /// </summary>
    public void settimer()
    {
        timer += Time.deltaTime;
        timeRemaining = maxTimeInSeconds - (int)timer;
    }

    public void gamecomplete()
    {
        Next();
    }

    public void Next()
    {
        // Loads the Loading scene on top of the current ones.
        Application.LoadLevelAdditive("Loading");
    }

    IEnumerator StartLevelDelayed1()
    {
        // WaitForSeconds uses scaled time, so the delay does not run down while Time.timeScale is
        // 0.
        yield return new WaitForSeconds(1f);

        // The numeric overload loads nextLevelNumber as a build index.
        Application.LoadLevelAdditive(gameManager.nextLevelNumber);
    }

    /// <summary>
    /// Records the loss reason and loads GameOver; the scene switch happens later in the frame, so
    /// setting levelEnd afterwards still applies.
    /// </summary>
    public void TimeUp()
    {
        GameData.reasonToLose = "Time Up";
        SceneManager.LoadScene("GameOver");
        levelEnd = true;
        
    }

    /// <summary>
    /// Passes the pointer target to the car. Without manual selection it goes through pointerCar,
    /// set here to the player's current car, and with it, to the selected car in AllCarsContainer.
    /// </summary>
    public void _displayPointer(Transform target)
    {
        Debug.Log("it came to display");
        if (!manualSelect)
        {
            // pointerCar is reassigned to the current car on every call, and EnablePointer must
            // exist on it, since SendMessage requires a receiver by default.
            pointerCar = myCar.gameObject;
            pointerCar.SendMessage("EnablePointer", target);
        }
        else
        {
            // carCounter has to be a valid index into allCars.
            carsContainer.allCars[carCounter].SendMessage("EnablePointer", target);
        }
    }

    public void SaveUnlockedCars()
    {
        // Only flushes PlayerPrefs to storage.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Retargets steering and drag handling to another car object in a time trial.
    /// </summary>
    public void chagecarfortimetrial(GameObject car)
    {
        myCar = car.GetComponent<VehicleControl>();
        myCarRigidbody = car.GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Buckets seconds since level load in 30-second steps for free-mode loss analytics: exactly 30
    /// counts as "0 - 30", and 30.5 counts as "31 - 60".
    /// </summary>
    private string GetDuration()
    {
        if (Time.timeSinceLevelLoad >= 0 && Time.timeSinceLevelLoad <= 30)
        {
            return "0 - 30";
        }
        if (Time.timeSinceLevelLoad > 30 && Time.timeSinceLevelLoad <= 60)
        {
            return "31 - 60";
        }
        if (Time.timeSinceLevelLoad > 60 && Time.timeSinceLevelLoad <= 90)
        {
            return "61 - 90";
        }
        if (Time.timeSinceLevelLoad > 90 && Time.timeSinceLevelLoad <= 120)
        {
            return "91 - 120";
        }
        if (Time.timeSinceLevelLoad > 120 && Time.timeSinceLevelLoad <= 150)
        {
            return "121 - 150";
        }
        if (Time.timeSinceLevelLoad > 150 && Time.timeSinceLevelLoad <= 180)
        {
            return "151 - 180";
        }
        if (Time.timeSinceLevelLoad > 180 && Time.timeSinceLevelLoad <= 210)
        {
            return "181 - 210";
        }
        if (Time.timeSinceLevelLoad > 210 && Time.timeSinceLevelLoad <= 240)
        {
            return "211 - 240";
        }
        if (Time.timeSinceLevelLoad > 240 && Time.timeSinceLevelLoad <= 270)
        {
            return "241 - 270";
        }
        if (Time.timeSinceLevelLoad >= 270 && Time.timeSinceLevelLoad <= 300)
        {
            return "270 - 300";
        }
        return "300+";
    }

    /// <summary>
    /// Linear scan of the currently loaded scenes; true on the first exact name match.
    /// </summary>
    public bool GetLoadedSceneByName(string name)
    {
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            if (SceneManager.GetSceneAt(i).name == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Takes the car at index num in the scene's TimeTrail list and parents it under the cars
    /// container at unit scale. It then makes that car the controlled car. A TimeTrail must exist
    /// in the scene.
    /// </summary>
    public void SwitchCar(int num)
    {
        carNumber = PlayerPrefs.GetInt("Car", 0);
        GameObject car;
        car = FindObjectOfType<TimeTrail>().cars[num];
        car.transform.parent = carsContainer.gameObject.transform;
        car.SetActive(true);
        car.transform.localScale = Vector3.one;
        myCar = car.GetComponent<VehicleControl>();
        myCarRigidbody = myCar.GetComponent<Rigidbody>();

    }

    /// <summary>
    /// Static, cleared in Awake and set on a win and on a final loss.
    /// </summary>
    public static bool gameOver;
    /// <summary>
    /// Coin balance captured before rewards, in Start, GAMELOSE and GAMEWIN.
    /// </summary>
    public int oldCoinsBalance;
    /// <summary>
    /// Compass reference of the spot that was last activated in Parked.
    /// </summary>
    GameObject compassReference;
    private int firstThreeLevelStarCounter;
    private bool comboPurchased;
    /// <summary>
    /// Index most recently passed to Parked.
    /// </summary>
    [HideInInspector]
    public int currentParkingNumber;
    /// <summary>
    /// Seconds accumulated by settimer; timeRemaining is derived from it when the level-load clock
    /// is not used.
    /// </summary>
    [HideInInspector]
    public float timer;
    private int starsCount;
    [HideInInspector]
    public bool gotHitwithAi;
    public int NoOfcheckpoints;
}
