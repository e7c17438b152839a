/*
 * Runs the settings screen, which is loaded as its own "Settings" scene and unloaded again by
 * GoBack. Start rebuilds the screen from PlayerPrefs and from shared static values in
 * RALVENIXGameConstants and GameConstants: the audio sliders, the revive switch colour, which
 * control buttons can be pressed, the flip toggle, the music and SFX icons, and the per-car tilt
 * sensitivity. Button handlers write each choice back to those statics and to PlayerPrefs. When a
 * GameManager exists, they also push the choice into the running game through currentDrive and
 * UIManager.ui.UpdateDrive. CurrentControl is 0 after SelectLHC or SelectRHC, 1 after
 * SelectButtons or SelectButtonsRight, and 2 after SelectAccelerometer. The chosen scheme's button
 * is made non-interactable so it reads as selected.
 */
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Settings.
/// - Manage settings screen
/// </summary>
public class Settings : MonoBehaviour
{
    /// <summary>
    /// Static handle to the open settings screen, set in Awake; if a second instance wakes, it
    /// replaces the first.
    /// </summary>
    public static Settings settings;

    #region Variable Declarations

    public GameObject controlsPanel, tutorialsPanel;
    public Slider volumeController;
    public Button LHC, RHC, LeftHandButtonSelect, RightHandButtonSelect,RHCTilt,LHCTilt;   
    public Button audioButton, musicButton, sfxButton;
    public Sprite audioMuteButton, audioOnButton;
    /// <summary>
    /// Flips between "control" and "help": Start sets "control", ShowControlsPanel turns "control"
    /// into "help", and ShowTutorials turns "help" back into "control".
    /// </summary>
    string currentPanel = string.Empty;

    public Slider tiltSensitivitySlider;
    public Button switchButton;
    public Text reviveCountText;
    public GameObject restoreButton;

    public GameObject selectInstructorPanel;
    public Button ControlPanelButton, TutorialPanelButton;
    public Sprite Control_yellow, Control_white;
    public Sprite Tutorial_yellow, Tutorial_white;
    public Text SelectInstructor_p1, SelectInstructor_p2;
    public GameObject icloudText;
    #endregion

    #region Unity Functions

    #region Awake
    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        settings = this;
    }

    #endregion

    #region Start
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // The sliders start from the shared static volumes, so the screen opens showing the levels
        // already in effect.
        currentPanel = "control";
        sfxSlider.value = RALVENIXGameConstants.sfx;
        musicSlider.value = RALVENIXGameConstants.music;

        restoreButton.SetActive(true);
        if (GameConstants.isReviveOn)
        {
            switchButton.image.color = Color.green;
        }
        else
        {
            switchButton.image.color = Color.red;
        }

        // Pause.pause is non-null only when the screen is opened over a paused game. Resume is
        // called, and then inPause is set to true again, so ShowControlsPanel still sees the pause
        // context and freezes time itself.
        if (Pause.pause != null)
        {
            Pause.pause.Resume();
            GameManager.gameManager.GetComponent<AudioSource>().enabled = false;
            Pause.inPause = true;
        }

        // The controls panel opens after 0.7 s. ShowControlsPanel cancels any pending invoke, so a
        // manual press before the delay is not followed by a second call.
        Invoke("ShowControlsPanel", 0.7f);

        if (GameManager.gameManager != null)
        {
            // In the OTHER state the level-end panel would cover this screen, so it is hidden
            // here; GoBack shows it again.
            if (GameManager.gameManager.currentGameState == GameManager.AllGameStates.OTHER)
            {
                print("from here");
                UIManager.ui.levelEndPanel.SetActive(false);
            }
            UIManager.ui.HideOnScreenUI();
        }
        // Restores which buttons are pressable from the saved side ("drive": 1 left, 2 right, 2
        // when missing) and the scheme. The chosen scheme's button is disabled. For example, drive
        // 2 with CurrentControl 1 leaves RightHandButtonSelect off and the other three on.
        if (PlayerPrefs.GetInt("drive", 2) == 1)
        {
            if (RALVENIXGameConstants.CurrentControl == 0)
            {
                LHC.interactable = false;
                RHC.interactable = true;
                LeftHandButtonSelect.interactable = true;
                RightHandButtonSelect.interactable = true;
            }
            else if (RALVENIXGameConstants.CurrentControl == 1)
            {
                LHC.interactable = true;
                RHC.interactable = true;
                LeftHandButtonSelect.interactable = false;
                RightHandButtonSelect.interactable = true;
            }
            else if (RALVENIXGameConstants.CurrentControl == 2)
            {
                LHC.interactable = true;
                RHC.interactable = true;
                LeftHandButtonSelect.interactable = true;
                RightHandButtonSelect.interactable = true;
            }
            flipControlsToggle.isOn = true;
        }
        else if (PlayerPrefs.GetInt("drive", 2) == 2)
        {
            if (RALVENIXGameConstants.CurrentControl == 0)
            {
                RHC.interactable = false;
                LHC.interactable = true;
                LeftHandButtonSelect.interactable = true;
                RightHandButtonSelect.interactable = true;
            }
            else if (RALVENIXGameConstants.CurrentControl == 1)
            {
                RHC.interactable = true;
                LHC.interactable = true;
                LeftHandButtonSelect.interactable = true;
                RightHandButtonSelect.interactable = false;
            }
            else if (RALVENIXGameConstants.CurrentControl == 2)
            {
                LHC.interactable = true;
                RHC.interactable = true;
                LeftHandButtonSelect.interactable = true;
                RightHandButtonSelect.interactable = true;
            }
            flipControlsToggle.isOn = false;
        }
        else if (PlayerPrefs.GetInt("drive", 1) == 3)
        {
            RHC.interactable = true;
            LHC.interactable = true;
        }

        else if (PlayerPrefs.GetInt("drive", 1) == 4)
        {
            RHC.interactable = true;
            LHC.interactable = true;
        }
        // Must run after the toggle is set above. FlipControls rewrites "drive" from the toggle,
        // swaps the preview sprites, sets ControlsFlipped and refreshes the in-game UI.
        FlipControls();

        // With neither key saved, both icons show as on. A missing key reads as on (1), as
        // ControlMusic and ControlSFX read it.
        if (!PlayerPrefs.HasKey("MUSIC_STATE") && !PlayerPrefs.HasKey("SFX_STATE"))
        {
            musicButton.image.sprite = audioOnButton;
            sfxButton.image.sprite = audioOnButton;

        }
        else
        {
            if (PlayerPrefs.GetInt("MUSIC_STATE", 1) == 0)
            {
                musicButton.image.sprite = audioMuteButton;

            }
            else
            {
                musicButton.image.sprite = audioOnButton;

            }

            if (PlayerPrefs.GetInt("SFX_STATE", 1) == 0)
            {
                sfxButton.image.sprite = audioMuteButton;

            }
            else
            {
                sfxButton.image.sprite = audioOnButton;

            }
        }

        // Sensitivity is stored per car under "sensitivity" plus the CurrentCar string, so each
        // car keeps its own value. The default is 3, and the saved float is truncated: 3.7 becomes
        // 3.
        RALVENIXGameConstants.tiltSensitivity =(int)PlayerPrefs.GetFloat("sensitivity" + PlayerPrefs.GetString("CurrentCar"),3);
        tiltSensitivitySlider.GetComponent<Slider>().value = RALVENIXGameConstants.tiltSensitivity;

        // Stays true while this screen is open; GoBack clears it.
        RALVENIXGameConstants.SettingsOpen = true;
        icloudText.SetActive(false);
    }
    void OnDisable()
    {
    }
    #endregion

        /// <summary>
        /// Flips manual transmission on or off. The in-game UI is refreshed only when a game is
        /// running; from the menu only the static changes.
        /// </summary>
        public void MaultransmissionBtn()
    {
        

        if (!RALVENIXGameConstants.IsManualTransmission)
        {
            RALVENIXGameConstants.IsManualTransmission = true;

        }
        else
        {
            RALVENIXGameConstants.IsManualTransmission = false;
        }
        if (GameManager.gameManager != null)
        {
            UIManager.ui.UpdateDrive();
        }
    }

    #region Update
    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // Escape, which Unity also raises for the Android back button, leaves the screen the same
        // way the back button does.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GoBack();
        }
        // Each frame the tab sprites follow the visible panel: the active tab turns white and the
        // other yellow. The instructor panel makes both yellow. Controls wins if several panels
        // are active, because it is checked first.
        if (controlsPanel.activeInHierarchy)
        {
            ControlPanelButton.image.sprite = Control_white;
            TutorialPanelButton.image.sprite = Tutorial_yellow;
        }
        else if (tutorialsPanel.activeInHierarchy)
        {
            ControlPanelButton.image.sprite = Control_yellow;
            TutorialPanelButton.image.sprite = Tutorial_white;
        }
        else if (selectInstructorPanel.activeInHierarchy)
        {
            ControlPanelButton.image.sprite = Control_yellow;
            TutorialPanelButton.image.sprite = Tutorial_yellow;
        }
    }
    #endregion

    #endregion

    #region Settings Menu functionalities

    #region GoBackButton
    /// <summary>
    /// Shows GoBackButton.
    /// </summary>
    public void GoBack()
    {
        // In the OTHER state the level-end panel hidden by Start comes back. In any other game
        // state the Pause scene is loaded additively beneath. With no GameManager, as from the
        // menu, the settings scene is only unloaded.
        if (GameManager.gameManager != null)
        {
            if (GameManager.gameManager.currentGameState == GameManager.AllGameStates.OTHER)
            {
                print("from here");
                UIManager.ui.levelEndPanel.SetActive(true);
            }
        }
        if (GameManager.gameManager != null&&GameManager.gameManager.currentGameState !=GameManager.AllGameStates.OTHER)
        {
            SceneManager.LoadScene("Pause", LoadSceneMode.Additive);
        }
        if (gameObject != null)
        {
            RALVENIXGameConstants.SettingsOpen = false;
            SceneManager.UnloadScene("Settings");
        }

    }
    #endregion

    #region ControlsButton
    /// <summary>
    /// Shows ControlsButton.
    /// </summary>
    public void ShowControlsPanel()
    {
        // The Property entry records where the screen was opened from: pause, win, lose, or level
        // select when no game runs. Only the pause case stops time, by setting timeScale to 0,
        // because Start resumed the game through Pause.Resume.
        ShowInstructorSelect(false);
        var eParams = new Dictionary<string, string>();
        if (GameManager.gameManager != null)
        {
            if (Pause.inPause)
            {
                eParams.Add("Property", "pause screen");
                Debug.Log("pause mein aaya");
                Time.timeScale = 0;
            }
            else if (UIManager.ui.bGameWon)
            {
                eParams.Add("Property", "level win");
            }
            else
            {
                eParams.Add("Property", "level Lose");
            }
        }
        else
        {
            eParams.Add("Property", "level select");
        }
        if (currentPanel == "control")
        {
            currentPanel = "help";
            Debug.Log("open control");
        }

        controlsPanel.SetActive(true);
        tutorialsPanel.SetActive(false);
        showads();
        // Cancels the delayed call from Start so that a manual press is not followed by a second
        // automatic one.
        CancelInvoke("ShowControlsPanel");
    }
    void showads()
    {
    }
    void Hideads()
    {
    }

    #endregion

    #region TutorialsButton
    /// <summary>
    /// Shows TutorialsButton.
    /// </summary>
    public void ShowTutorials()
    {
        ShowInstructorSelect(false);
        if (GameManager.gameManager != null)
        {

            // Detects the pause screen by a near-zero timeScale rather than by Pause.inPause. Any
            // scale up to 0.1 counts as paused.
            if (Time.timeScale <= 0.1f)
            {
                var eParams = new Dictionary<string, string>();
                eParams.Add("Property", "Pause screen");
                if (currentPanel == "help")
                {
                    currentPanel = "control";
                    Debug.Log("static tutorial");
                }
                print("from pause screen static tutorial");
            }
            else if (UIManager.ui.bGameWon)
            {
                var eParams = new Dictionary<string, string>();
                eParams.Add("Property", "Win Screen");
                if (currentPanel == "help")
                {
                    currentPanel = "control";
                    Debug.Log("static tutorial");
                }
            }
            else
            {
                var eParams = new Dictionary<string, string>();
                eParams.Add("Property", "Lose Screen");
                if (currentPanel == "help")
                {
                    currentPanel = "control";
                    Debug.Log("static tutorial");
                }
            }
        }
        else
        {
            var eParams = new Dictionary<string, string>();
            eParams.Add("Property", "Settings");
            if (currentPanel == "help")
            {
                currentPanel = "control";
                Debug.Log("static tutorial");
            }
        }
        Hideads();
        // Logs an analytics event under category "options" and action "tutorial" each time the
        // tutorials tab opens.
        GAHelper.LogEvent("options", "tutorial", "");
        controlsPanel.SetActive(false);
        tutorialsPanel.SetActive(true);
    }
    

    #endregion

    #region AudioButton
    /// <summary>
    /// Shows AudioButton.
    /// </summary>
    public void ShowAudioPanel()
    {
        GAHelper.LogEvent("options", "sound", "");
        // Master mute toggle on the global listener. Any volume other than exactly 0 counts as on,
        // so a slider level of 0.4 is muted to 0, and unmuting always restores full volume 1.
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;

            audioButton.image.sprite = audioOnButton;
            PlayerPrefs.SetInt("Volume", 1);
            PlayerPrefs.Save();
        }
        else
        {
            AudioListener.volume = 0;
            audioButton.image.sprite = audioMuteButton;
            PlayerPrefs.SetInt("Volume", 0);
            PlayerPrefs.Save();
        }
    }
    #endregion

    #region ShareButton
    /// <summary>
    /// Shows ShareButton.
    /// </summary>
    public void ShowSharePanel()
    {
        controlsPanel.SetActive(false);
        tutorialsPanel.SetActive(false);
    }
    #endregion

    #region Audio Volume
    public void ChangeAudioVolume()
    {
        // The slider value becomes the global listener volume directly and is saved under the same
        // "Volume" key that the mute toggle writes.
        AudioListener.volume = volumeController.GetComponent<Slider>().value;
        PlayerPrefs.SetFloat("Volume", volumeController.GetComponent<Slider>().value);
        print("volume");
        PlayerPrefs.Save();
    }
    #endregion
    /// <summary>
    /// Only hides the two panels when show is true. Called with false, as the tab handlers do, it
    /// changes nothing.
    /// </summary>
    public void ShowInstructorSelect(bool show)
    {
        if (show)
        {
            tutorialsPanel.SetActive(false);
            controlsPanel.SetActive(false);
        }
    }
    /// <summary>
    /// Sets scheme 0 on the left side, saves "drive" as 1 and sets the running game's drive to
    /// LEFT_HAND.
    /// </summary>
    public void SelectLHC()
    {
        LHC.interactable = false;
        RHC.interactable = true;
        LeftHandButtonSelect.interactable = true;
        RightHandButtonSelect.interactable = true;
        PlayerPrefs.SetInt("drive", 1);
        PlayerPrefs.Save();
        RALVENIXGameConstants.CurrentControl = 0;
        if (GameManager.gameManager != null)
        {
            GameManager.gameManager.currentDrive = GameManager.allDrives.LEFT_HAND;
            UIManager.ui.UpdateDrive();
        }
    }
    /// <summary>
    /// Sets scheme 2; disabling RHCTilt marks tilt as selected. "drive" is not changed, so the side
    /// stays whatever the flip toggle last saved.
    /// </summary>
    public void SelectAccelerometer()
    {
        LHC.interactable = true;
        RHC.interactable = true;
        LeftHandButtonSelect.interactable = true;
        RightHandButtonSelect.interactable = true;
        RHCTilt.interactable = false;
        PlayerPrefs.Save();
        RALVENIXGameConstants.CurrentControl = 2;
        if (GameManager.gameManager != null)
        {
            UIManager.ui.UpdateDrive();
            GameManager.gameManager.currentDrive= GameManager.allDrives.ACCELEROMETER;
        }
    }
    /// <summary>
    /// Sets scheme 0 with the game's drive set to RIGHT_HAND. Unlike SelectLHC, it leaves the
    /// "drive" pref unchanged.
    /// </summary>
    public void SelectRHC()
    {
        RHC.interactable = false;
        LHC.interactable = true;
       
        LeftHandButtonSelect.interactable = true;
        RightHandButtonSelect.interactable = true;
        RHCTilt.interactable = true;
        PlayerPrefs.Save();
        RALVENIXGameConstants.CurrentControl = 0;
        if (GameManager.gameManager != null)
        {
            GameManager.gameManager.currentDrive = GameManager.allDrives.RIGHT_HAND;
            UIManager.ui.UpdateDrive();
        }
    }
    /// <summary>
    /// When offline, a native alert is shown and nothing else happens. Otherwise an analytics event
    /// is logged and the store page opens outside the app.
    /// </summary>
    public void MoreGames()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
          
            return;
        }
		GAHelper.LogEvent("options", "more_games", "");
        if (!externalLinkclicked)
        {
            externalLinkclicked = true;
        }
        Application.OpenURL("https://play.google.com");
    }

    /// <summary>
    /// When offline, an alert is shown. If the player is not signed in, the first press only starts
    /// sign-in; a later press, once signed in, shows the achievements.
    /// </summary>
    public void OnGameCenter()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
            
            return;
        }

        if (!PlayGameServices.isSignedIn())
        {
            PlayGameServices.authenticate();
        }
        else
        {
            PlayGameServices.showAchievements();
        }
    }

    /// <summary>
    /// Set when an external page is opened or the app loses focus. It is cleared when focus returns
    /// and each time this component is enabled.
    /// </summary>
    bool externalLinkclicked;
    void OnEnable()
    {
        externalLinkclicked = false;
    }

    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            externalLinkclicked = true;
        }
        else
        {
            externalLinkclicked = false;
        }
    }
    public void ChangeSensitivity()
    {
        // The slider value is truncated to an int and saved as a float under the same per-car key
        // that Start reads, so 4.6 is stored as 4.
        RALVENIXGameConstants.tiltSensitivity =(int) tiltSensitivitySlider.GetComponent<Slider>().value;
        PlayerPrefs.SetFloat("sensitivity" + PlayerPrefs.GetString("CurrentCar"), RALVENIXGameConstants.tiltSensitivity);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Sets scheme 1 on the left side (LEFT_HAND); "drive" is not changed.
    /// </summary>
    public void SelectButtons()
    {
        LHC.interactable = true;
        RHC.interactable = true;
        LeftHandButtonSelect.interactable = false;
        RightHandButtonSelect.interactable = true;
        RHCTilt.interactable = true;
        PlayerPrefs.Save();
        RALVENIXGameConstants.CurrentControl = 1;
        if (GameManager.gameManager != null)
        {
            GameManager.gameManager.currentDrive = GameManager.allDrives.LEFT_HAND;
            UIManager.ui.UpdateDrive();
        }
    }
    /// <summary>
    /// Sets scheme 1 on the right side (RIGHT_HAND); "drive" is not changed.
    /// </summary>
    public void SelectButtonsRight()
    {
        LHC.interactable = true;
        RHC.interactable = true;
        LeftHandButtonSelect.interactable = true;
        RightHandButtonSelect.interactable = false;
        RHCTilt.interactable = true;
        PlayerPrefs.Save();
        RALVENIXGameConstants.CurrentControl = 1;
        if (GameManager.gameManager != null)
        {
            GameManager.gameManager.currentDrive = GameManager.allDrives.RIGHT_HAND;
            UIManager.ui.UpdateDrive();
        }
    }
    /// <summary>
    /// Inverts revive and recolours the switch the same way Start does: green when on, red when
    /// off.
    /// </summary>
    public void SwitchRevive()
    {
        GameConstants.isReviveOn = !GameConstants.isReviveOn;
        if (GameConstants.isReviveOn)
        {
            switchButton.image.color = Color.green;
        }
        else
        {
            switchButton.image.color = Color.red;
        }
        print(" is revive on " + GameConstants.isReviveOn);
    }
    public void PrivacyPolicy()
    {
        Application.OpenURL(RALVENIXGameConstants.PrivacyPolicyUrl);
    }

    void OnRestorePurchasesFailed(string errMessage)
    {


    }
    void OnRestorePurchasesComplete()
    {
        Debug.Log("Store Kit : Restoring complete1");
    }

    #region whatsappShare
    public void WhatsappShare()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
            return;
        }
        if (!externalLinkclicked)
        {
            externalLinkclicked = true;

        }
        Application.OpenURL("whatsapp://send?text=Have you taken driving lessons? Well, experience real-life driving lessons in Driving Academy UK now! Download from the play store here http://download.example/app\n");
    }
    #endregion

    public GameObject leftHandPanel;
    public GameObject rightHandPanel;
    public GameObject tiltPanel;
    public Toggle flipControlsToggle;
    /// <summary>
    /// These three selectors show exactly one preview panel and hide the other two.
    /// </summary>
    public void SelectRightHandControls()
    {
        rightHandPanel.SetActive(true);
        leftHandPanel.SetActive(false);
        tiltPanel.SetActive(false);
    }

    public void SelectLeftHandControls()
    {
        rightHandPanel.SetActive(false);
        leftHandPanel.SetActive(true);
        tiltPanel.SetActive(false);
    }
    public void SelectTiltControls()
    {
        rightHandPanel.SetActive(false);
        leftHandPanel.SetActive(false);
        tiltPanel.SetActive(true);
    }
    public Image buttonControlsImage, steeringCongrolImage, tiltCongrolImage;
    public Sprite leftButton, rightButton;
    public Sprite leftSteering, rightSteering;
    public Sprite leftTilt, rightTilt;
    /// <summary>
    /// The toggle on means the left layout: left sprites, "drive" 1 and ControlsFlipped true. Off
    /// means the right layout: right sprites, "drive" 2. It then re-disables the selector matching
    /// CurrentControl. For example, toggle off with CurrentControl 2 leaves RHCTilt off and RHC and
    /// RightHandButtonSelect on.
    /// </summary>
    public void FlipControls()
    {
        if (flipControlsToggle.isOn)
        {
            buttonControlsImage.sprite = leftButton;
            steeringCongrolImage.sprite = leftSteering;
            tiltCongrolImage.sprite = leftTilt;
            PlayerPrefs.SetInt("drive", 1);
            RALVENIXGameConstants.ControlsFlipped = true;
            if (PlayerPrefs.GetInt("drive", 1) == 1)
            {
                if (RALVENIXGameConstants.CurrentControl == 0)
                {
                    RHC.interactable = false;
                    RightHandButtonSelect.interactable = true;
                    RHCTilt.interactable = true;
                }
                else if (RALVENIXGameConstants.CurrentControl == 1)
                {
                    RHC.interactable = true;
                    RightHandButtonSelect.interactable = false;
                    RHCTilt.interactable = true;
                }
                else if (RALVENIXGameConstants.CurrentControl == 2)
                {
                    RHC.interactable = true;
                    RightHandButtonSelect.interactable = true;
                    RHCTilt.interactable = false;
                }
            }
        }
        else
        {
            buttonControlsImage.sprite = rightButton;
            steeringCongrolImage.sprite = rightSteering;
            tiltCongrolImage.sprite = rightTilt;
            PlayerPrefs.SetInt("drive", 2);
            RALVENIXGameConstants.ControlsFlipped = false;
            if (PlayerPrefs.GetInt("drive", 1) == 2)
            {
                if (RALVENIXGameConstants.CurrentControl == 0)
                {
                    RHC.interactable = false;
                    RightHandButtonSelect.interactable = true;
                    RHCTilt.interactable = true;
                }
                else if (RALVENIXGameConstants.CurrentControl == 1)
                {
                    RHC.interactable = true;
                    RightHandButtonSelect.interactable = false;
                    RHCTilt.interactable = true;
                }
                else if (RALVENIXGameConstants.CurrentControl == 2)
                {
                    RHC.interactable = true;
                    RightHandButtonSelect.interactable = true;
                    RHCTilt.interactable = false;
                }
            }
        }

        // UIManager.ui is absent outside a running game, so the screen also works from the menu.
        if (UIManager.ui != null)
        {
            UIManager.ui.UpdateDrive();
        }
    }

    public Slider sfxSlider, musicSlider;
    public Text sfxValueText, musicValueText;
    /// <summary>
    /// The slider value goes to the static, then to the AudioManager effects source. After that,
    /// every active ControlSFX in the loaded scenes re-reads it through UpdateVolume.
    /// </summary>
    public void UpdateSFX()
    {
        RALVENIXGameConstants.sfx = sfxSlider.value;
        AudioManager.aud.fx.volume = RALVENIXGameConstants.sfx;
        ControlSFX[] controls = FindObjectsOfType<ControlSFX>();
        if (controls.Length > 0)
        {
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].UpdateVolume();
            }
        }
    }
    public void UpdateMusic()
    {
        // Same flow as UpdateSFX, but for the music static, the AudioManager music source and
        // every active ControlMusic.
        RALVENIXGameConstants.music = musicSlider.value;
        AudioManager.aud.music.volume = RALVENIXGameConstants.music;

        ControlMusic[] controls = FindObjectsOfType<ControlMusic>();
        if (controls.Length > 0)
        {
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].UpdateVolume();
            }
        }
    }
    public void MuteMusic()
    {
        // A missing key reads as on (1), so the first press mutes.
        if (PlayerPrefs.GetInt("MUSIC_STATE", 1) == 0)
        {
            PlayerPrefs.SetInt("MUSIC_STATE", 1);
            PlayerPrefs.Save();
            musicButton.image.sprite = audioOnButton;
        }
        else
        {
            musicButton.image.sprite = audioMuteButton;
            PlayerPrefs.SetInt("MUSIC_STATE", 0);
            PlayerPrefs.Save();
        }

        // After the state flips, each ControlMusic re-reads it through UpdateVolume so the mute
        // takes effect at once.
        ControlMusic[] controls = FindObjectsOfType<ControlMusic>();
        if (controls.Length > 0)
        {
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].UpdateVolume();
            }
        }
    }
    public void MuteSFX()
    {
        // A missing key reads as on (1), so the first press mutes.
        if (PlayerPrefs.GetInt("SFX_STATE", 1) == 0)
        {
            PlayerPrefs.SetInt("SFX_STATE", 1);
            PlayerPrefs.Save();
            sfxButton.image.sprite = audioOnButton;
        }
        else
        {
            sfxButton.image.sprite = audioMuteButton;
            PlayerPrefs.SetInt("SFX_STATE", 0);
            PlayerPrefs.Save();
        }

        // After the state flips, each ControlSFX re-reads it through UpdateVolume so the mute
        // takes effect at once.
        ControlSFX[] controls = FindObjectsOfType<ControlSFX>();
        if (controls.Length > 0)
        {
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].UpdateVolume();
            }
        }
    }
    #endregion
}
