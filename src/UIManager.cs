using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

/// <summary>
/// The in-level HUD (scene "HUD", loaded additively by GameManager.Awake). Awake sets the static
/// ui, so callers null-check it during the first frames. It shows speed, lives, stars, timer,
/// notifications and the revive offer, feeds the pedals and steering buttons to the player's car,
/// and applies the chosen control scheme to GameManager.
/// </summary>
public class UIManager : MonoBehaviour
{
	public static UIManager ui;
	/// <summary>True while the Pause scene opened by _Pause (Pause.Resume clears it), the free-stars offer or the level end holds the back key.</summary>
	public static bool IsEscapePause;

	public Steering steering;
	public GameObject steeringWheel;
	public GameObject steerButtons;
	public DrivingButtons leftButton, rightButton, acceleratorButton, brakeButton;
	public GameObject gearPanel;
	/// <summary>Parent of the driving controls; mirrored for the left-hand layout.</summary>
	public GameObject controlsPanel;
	public Button nextButton, camButton2;
	public GameObject onScreenUIPanel, revivePanel, levelEndPanel, map;
	public GameObject notificationPanel, goodText, blinkersNotification, feedbackPanel, rewardPenaltyPanel;
	public Image instructorImage;
	public Text timer, distanceText, speedText, damageText, starsText, notificationText, rewardPenaltyText;
	public GameObject[] stars;
	public Text reviveText, reviveCoinsText;
	public Button reviveVideoButton, reviveCoinsButton;

	public bool engineStarted;
	public bool bGameWon;
	/// <summary>Manual gearbox only: the accelerator drives backwards while set.</summary>
	public bool reverseGear;

	bool accelHeld, brakeHeld;
	int rulesCounted;

	void Awake()
	{
		ui = this;
		// A new level starts unpaused, however the last one was left.
		IsEscapePause = false;
		if (steering == null)
			steering = steeringWheel.GetComponent<Steering>();
		// The HUD stays hidden during the camera intro; CarCameras raises this event when it ends.
		HUDManager.hudElementsShowEvent = ShowHUD;
		onScreenUIPanel.SetActive(false);
		// Rule breaks left over from the previous level are not this level's.
		rulesCounted = GameConstants.signaldemage;
	}

	void Start()
	{
		UpdateDrive();
	}

	void ShowHUD()
	{
		onScreenUIPanel.SetActive(true);
		engineStarted = true;
		UpdateDamage();
	}

	/// <summary>
	/// Polls the pedal and steering buttons. A pedal is fed every frame while held and once on
	/// release, so a pedal set by Accelerator/Brake directly is left alone otherwise.
	/// </summary>
	void Update()
	{
		GameManager gm = GameManager.gameManager;
		if (gm == null)
			return;
		gm.buttonSensitivity = (rightButton.isPressed ? 1f : 0f) - (leftButton.isPressed ? 1f : 0f);
		if (acceleratorButton.isPressed || accelHeld)
		{
			accelHeld = acceleratorButton.isPressed;
			Accelerator(accelHeld ? 1f : 0f);
		}
		if (brakeButton.isPressed || brakeHeld)
		{
			brakeHeld = brakeButton.isPressed;
			Brake(brakeHeld ? 1f : 0f);
		}
	}

	VehicleControl PlayerCar()
	{
		return GameManager.gameManager != null ? GameManager.gameManager.myCar : null;
	}

	public void Accelerator(float value)
	{
		VehicleControl car = PlayerCar();
		if (car != null)
			car.accel = RALVENIXGameConstants.IsManualTransmission && reverseGear ? -value : value;
	}

	/// <summary>
	/// With the automatic gearbox the brake held at a standstill drives backwards, as parking needs.
	/// </summary>
	public void Brake(float value)
	{
		VehicleControl car = PlayerCar();
		if (car == null)
			return;
		if (!RALVENIXGameConstants.IsManualTransmission && (car.speed < 1f || car.accel < 0f))
		{
			car.accel = -value;
			car.brake = 0f;
		}
		else
		{
			car.brake = value;
		}
	}

	public void ShiftGear()
	{
		reverseGear = !reverseGear;
	}

	/// <summary>
	/// Applies the control choice: CurrentControl 0 wheel, 1 buttons, 2 tilt (the numbering of
	/// GameManager.allDrivesLocal). "drive" is read rather than ControlsFlipped, because every caller
	/// writes "drive" before this call and some set ControlsFlipped only after it; 1 is the
	/// left-hand layout (Settings, ControlSelect).
	/// </summary>
	public void UpdateDrive()
	{
		GameManager.allDrivesLocal drive = (GameManager.allDrivesLocal)RALVENIXGameConstants.CurrentControl;
		if (GameManager.gameManager != null)
		{
			GameManager.gameManager.currentDriveLocal = drive;
			GameManager.gameManager.buttonSensitivity = 0f;
		}
		steeringWheel.SetActive(drive == GameManager.allDrivesLocal.STEERING);
		steerButtons.SetActive(drive == GameManager.allDrivesLocal.BUTTONS);
		gearPanel.SetActive(RALVENIXGameConstants.IsManualTransmission);
		if (!RALVENIXGameConstants.IsManualTransmission)
			reverseGear = false;
		controlsPanel.transform.localScale = new Vector3(PlayerPrefs.GetInt("drive", 2) == 1 ? -1f : 1f, 1f, 1f);
	}

	public void UpdateSpeed(int kph)
	{
		speedText.text = kph.ToString();
	}

	/// <summary>
	/// Shows the lives left. The rule triggers (DoubleLine, MinSpeedLimit, StopSign) only raise
	/// GameConstants.signaldemage before calling this and then test currentDamage for the loss, so
	/// each rule break not yet counted costs one life here (none in free drive), and the last one
	/// loses the level also for DoubleLine, which makes no test of its own. Crashes lower
	/// currentDamage themselves.
	/// </summary>
	public void UpdateDamage()
	{
		GameManager gm = GameManager.gameManager;
		if (gm == null)
			return;
		int broken = GameConstants.signaldemage - rulesCounted;
		rulesCounted = GameConstants.signaldemage;
		if (broken > 0 && !gm.isFreeMode)
			gm.currentDamage -= broken;
		if (broken > 0 && gm.currentDamage <= 0 && !GameConstants.isReviveOn)
			gm.currentGameState = GameManager.AllGameStates.GAMELOSE;
		damageText.text = Mathf.Max(gm.currentDamage, 0) + "/" + gm.maxDamage;
	}

	/// <summary>The free-drive star total.</summary>
	public void UpdateStars()
	{
		starsText.text = GameConstants.collectedStars.ToString();
	}

	/// <summary>Free drive's garage button: the garage offers DRIVE, and SelectCar drives on with the chosen car.</summary>
	public void Garage()
	{
		RALVENIXGameConstants.GarageFromFreeDrive = true;
		SceneManager.LoadScene("Garage");
	}

	/// <summary>The free-stars button: the "Offers" scene over the level, whose video adds stars shown here; the back key closes it alone.</summary>
	public void FreeStars()
	{
		IsEscapePause = true;
		SceneManager.LoadScene("Offers", LoadSceneMode.Additive);
	}

	/// <summary>Lights the first count star images of the level-end panel.</summary>
	public void UpdateStars(int count)
	{
		for (int i = 0; i < stars.Length; i++)
			stars[i].SetActive(i < count);
	}

	/// <summary>
	/// Instructor message, hidden after GameManager.notificationTime seconds; positive picks the
	/// happy instructor, otherwise the angry one.
	/// </summary>
	public void ShowNotificationPanel(string message, bool positive)
	{
		GameManager gm = GameManager.gameManager;
		notificationText.text = message;
		notificationPanel.SetActive(true);
		if (gm != null)
			instructorImage.sprite = positive ? gm.happyInstructorImage : gm.angryInstructorImage;
		CancelInvoke("HideNotificationPanel");
		Invoke("HideNotificationPanel", gm != null ? gm.notificationTime : 5f);
	}

	public void HideNotificationPanel()
	{
		notificationPanel.SetActive(false);
	}

	/// <summary>Coin reward (+) or penalty (-) toast for two seconds.</summary>
	public void ShowRewardPenaltyNotification(int coins, string reason)
	{
		rewardPenaltyText.text = (coins > 0 ? "+" : "") + coins + " " + reason;
		rewardPenaltyPanel.SetActive(true);
		CancelInvoke("HideRewardPenaltyNotification");
		Invoke("HideRewardPenaltyNotification", 2f);
	}

	void HideRewardPenaltyNotification()
	{
		rewardPenaltyPanel.SetActive(false);
	}

	public void ShowGoodText()
	{
		goodText.SetActive(true);
	}

	public void HideGoodText()
	{
		goodText.SetActive(false);
	}

	public void ShowBlinkersNotification()
	{
		blinkersNotification.SetActive(true);
	}

	public void HideFeedbackPanel()
	{
		feedbackPanel.SetActive(false);
	}

	public void HideOnScreenUI()
	{
		onScreenUIPanel.SetActive(false);
	}

	public void UpdateRevivePopup(string message)
	{
		reviveText.text = message;
	}

	/// <summary>Offers the video when one is ready, and coins when the balance covers this revive's price.</summary>
	public void UpdateRevivePanel(bool videoAvailable)
	{
		reviveVideoButton.interactable = videoAvailable;
		reviveCoinsButton.interactable = ScoreManager.GetCoinBalance() >= RALVENIXGameConstants.ReviveCoins;
		reviveCoinsText.text = RALVENIXGameConstants.ReviveCoins.ToString();
	}

	public void ShowRevivePanel(bool show)
	{
		revivePanel.SetActive(show);
		if (show)
			onScreenUIPanel.SetActive(false);
	}

	/// <summary>RALVENIXAdHelper's reward event does the revive when neither store nor double-coin payout is pending.</summary>
	public void ReviveByVideo()
	{
		RALVENIXGameConstants.isRewardFromStore = false;
		RALVENIXGameConstants.isDoubleCoin = false;
		RALVENIXAdHelper.ShowRewardedVideo();
	}

	/// <summary>Pays this revive's price and revives as the video reward does.</summary>
	public void ReviveByCoins()
	{
		GameManager gm = GameManager.gameManager;
		int balance = ScoreManager.GetCoinBalance();
		if (gm == null || gm.currentGameState != GameManager.AllGameStates.REVIVE || balance < RALVENIXGameConstants.ReviveCoins)
			return;
		P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, balance - RALVENIXGameConstants.ReviveCoins);
		RALVENIXGameConstants.reviveCounter++;
		gm.myCarRigidbody.velocity = Vector3.zero;
		gm.currentDamage = gm.maxDamage;
		revivePanel.SetActive(false);
		onScreenUIPanel.SetActive(true);
		UpdateDamage();
		gm.currentGameState = GameManager.AllGameStates.INGAME;
		RALVENIXGameConstants.gameOverByPedestrian = false;
	}

	public void NormalCam()
	{
		Camera.main.GetComponent<CarCameras>().NormalCam();
	}

	/// <summary>Opens the Pause scene over the level; Pause.Resume undoes each step.</summary>
	public void _Pause()
	{
		Time.timeScale = 0;
		onScreenUIPanel.SetActive(false);
		IsEscapePause = true;
		SceneManager.LoadScene("Pause", LoadSceneMode.Additive);
	}
}
