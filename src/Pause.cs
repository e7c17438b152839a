/*
 * Drives the pause screen, which runs as its own "Pause" scene. Awake registers the static
 * instance and restores the audio buttons, sliders, tilt sensitivity and control layout from
 * PlayerPrefs. It also silences the GameManager audio source and police siren and sets inPause.
 * Home, LevelSelect and GarageBtn open a shared quit confirmation; the flags they set decide where
 * Yes goes, and No clears them. Resume, RestartYes and OpenSettings each leave the pause state in
 * their own way. Volume and mute changes are stored, then pushed to every ControlMusic or
 * ControlSFX in the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using GameAnalyticsSDK;
using UnityEngine.UI;
using System;

public class Pause : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recent pause screen created.
    /// </summary>
    public static Pause pause;
    /// <summary>
    /// Set true in Awake and cleared by Resume and RestartYes.
    /// </summary>
    public static bool inPause;
    /// <summary>
    /// Home sets this and GarageBtn sets OnClickedGarageBtn. Yes reads them in that order, and No
    /// resets both.
    /// </summary>
    public bool OnClickedLevelHome = false;
    bool OnClickedGarageBtn;
    public Sprite audioMuteButton;
    public Sprite audioOnButton;
    [Header("Gameobjects")]
    public GameObject reallyWantToQuitPanel;
    public GameObject reallyWantToRestartPanel;
    public GameObject pausePanel;
    public GameObject lhcSelectBtn;
    public GameObject lhcSelectedBtn;
    public GameObject rhcSelectBtn;
    public GameObject rhcSelectedBtn;
    public string[] quitTextOptions = { "", "" };
    public GameObject carUnlockBlip;

    [Header("UI")]
    public Text areYouSureQuitText;
    public Slider sfxSlider;
    public Slider musicSlider;
    public Text sfxValueText;
    public Text musicValueText;
    public Slider sensitivitySlider;

    public Button musicButton, sfxButton;
    public Image carOnGarageBtn;

    void Awake()
    {
        pause = this;
        sfxSlider.value = RALVENIXGameConstants.sfx;
        musicSlider.value = RALVENIXGameConstants.music;
        // With neither key saved yet, both buttons show as on. A missing key reads as on (1), as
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
        // The GameManager audio source stays disabled while paused. Resume turns it back on.
        GameManager.gameManager.GetComponent<AudioSource>().enabled = false;
        inPause = true;
        pausePanel.SetActive(true);

        // The key joins "sensitivity" with the saved CurrentCar string, so each car keeps its own
        // value. A missing key gives 3, and the cast drops any fraction.
        RALVENIXGameConstants.tiltSensitivity = (int)PlayerPrefs.GetFloat("sensitivity" + PlayerPrefs.GetString("CurrentCar"), 3);
        sensitivitySlider.GetComponent<Slider>().value = RALVENIXGameConstants.tiltSensitivity;

        // Only the first Cars object found is checked and its siren stopped.
        if (FindObjectOfType<Cars>() != null && FindObjectOfType<Cars>().PoliceSiren != null)
        {
            FindObjectOfType<Cars>().PoliceSiren.Stop();
        }
        // Passing a default of 2 treats a missing "drive" key as value 2, so the non-flipped
        // layout is the default.
        SelectControl(PlayerPrefs.GetInt("drive", 2));

        // SelectControl has just written "drive", so this read sees the same value and sets the
        // same button states again.
        if (PlayerPrefs.GetInt("drive") == 2)
        {
            lhcSelectBtn.SetActive(true);
            lhcSelectedBtn.SetActive(false);

            rhcSelectBtn.SetActive(false);
            rhcSelectedBtn.SetActive(true);
        }
        else
        {
            lhcSelectBtn.SetActive(false);
            lhcSelectedBtn.SetActive(true);

            rhcSelectBtn.SetActive(true);
            rhcSelectedBtn.SetActive(false);
        }
    }
    /// <summary>
    /// A value of 1 flips the controls (left hand, as in Settings), and any other value counts as the standard layout. The
    /// choice is written to PlayerPrefs and pushed to the on-screen UI when it exists.
    /// </summary>
    public void SelectControl(int drive)
    {
        // Only 2 shows the right-hand button as selected. Any other value, 0 included, shows the
        // left-hand one as selected.
        if (drive == 2)
        {
            lhcSelectBtn.SetActive(true);
            lhcSelectedBtn.SetActive(false);

            rhcSelectBtn.SetActive(false);
            rhcSelectedBtn.SetActive(true);
        }
        else
        {
            lhcSelectBtn.SetActive(false);
            lhcSelectedBtn.SetActive(true);

            rhcSelectBtn.SetActive(true);
            rhcSelectedBtn.SetActive(false);
        }
        // The choice is set here but not followed by PlayerPrefs.Save in this method.
        PlayerPrefs.SetInt("drive", drive);
        if (UIManager.ui != null)
        {
            UIManager.ui.UpdateDrive();

        }

        if (drive == 1)
        {
            RALVENIXGameConstants.ControlsFlipped = true;
        }
        else
        {
            RALVENIXGameConstants.ControlsFlipped = false;
        }
    }
    public void ChangeSensitivity()
    {
        // The slider value is truncated to an int, so 4.6 becomes 4. It is stored as a float under
        // the same per-car key that Awake reads.
        RALVENIXGameConstants.tiltSensitivity = (int)sensitivitySlider.GetComponent<Slider>().value;
        PlayerPrefs.SetFloat("sensitivity" + PlayerPrefs.GetString("CurrentCar"), RALVENIXGameConstants.tiltSensitivity);
        PlayerPrefs.Save();
    }
    void OnDestroy()
    {
    }

    public void Resume()
    {
        UIManager.IsEscapePause = false;
        GameManager.gameManager.GetComponent<AudioSource>().enabled = true;
        // Time is set back to normal speed before the pause scene is removed.
        Time.timeScale = 1;

        UIManager.ui.onScreenUIPanel.SetActive(true);
        inPause = false;
        if (FindObjectOfType<Cars>() != null && FindObjectOfType<Cars>().PoliceSiren != null)
        {
            FindObjectOfType<Cars>().PoliceSiren.Play();
        }
        // The banner call runs only when IsInGameBannerOn equals exactly 1.
        if (RALVENIXGameConstants.IsInGameBannerOn == 1)
        {
            DeviceSize.isPhone();
        }
        GAHelper.LogEvent("pause_screen", "Action", "Resume");

        SceneManager.UnloadScene("Pause");
    }

    public void Home()
    {
        pausePanel.SetActive(false);
        reallyWantToQuitPanel.SetActive(true);

        print("here");
        OnClickedLevelHome = true;
    }

    public void LevelSelect()
    {
        // No flag is set here, so Yes takes the level-select branch unless an earlier flag was
        // left set.
        pausePanel.SetActive(false);
        reallyWantToQuitPanel.SetActive(true);
    }

    public void Yes()
    {
        Dictionary<string, string> eventValues = new Dictionary<string, string>();

        eventValues.Add("Property", "Pause Screen");

        Time.timeScale = 1;

        // GameSequence drops by one on every confirmed quit, whichever destination follows.
        RALVENIXGameConstants.GameSequence--;

        // Home is checked before Garage, and level select is the fallback.
        if (OnClickedLevelHome == true) // Home button clicked
        {
            GAHelper.LogEvent("pause_screen", "Action", "Home");
            OnClickedLevelHome = false;
            RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
            RALVENIXAdHelper.CheckForInterstitial();
            SceneManager.LoadScene("ChapterSelect");
        }
        else if (OnClickedGarageBtn == true)
        {
            GAHelper.LogEvent("pause_screen", "Action", "Garage");
            OnClickedGarageBtn = false;
            RALVENIXGameConstants.GarageFromPauseScreen = true;
            SceneManager.LoadScene("Garage");
        }
        else
        {
            RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
            RALVENIXAdHelper.CheckForInterstitial();
            GAHelper.LogEvent("pause_screen", "Action", "Level Select");

            // "License" goes to LevelSelectLicenseTest and "Academy" to LevelSelect. Any other
            // mode returns to ChapterSelect.
            if (RALVENIXGameConstants.GameMode == "License")
            {

                SceneManager.LoadScene("LevelSelectLicenseTest");
            }
            else if (RALVENIXGameConstants.GameMode == "Academy")
            {
                SceneManager.LoadScene("LevelSelect");
            }
            else
            {
                SceneManager.LoadScene("ChapterSelect");
            }
        }
    }

    public void No()
    {
        pausePanel.SetActive(true);
        reallyWantToQuitPanel.SetActive(false);
        OnClickedLevelHome = false;
        OnClickedGarageBtn = false;
        // The panel was just shown; in free mode it is hidden again, leaving only the game view.
        if (GameManager.gameManager.isFreeMode)
        {
            pausePanel.SetActive(false);
        }
        else
        {
            pausePanel.SetActive(true);
        }
    }

    public void Restart()
    {
        pausePanel.SetActive(false);
        reallyWantToRestartPanel.SetActive(true);
    }

    public void RestartYes()
    {
        GAHelper.LogEvent("pause_screen", "Action", "Replay");
        // As in Yes(), time runs again and the pause flag is cleared before loading, so the
        // restarted level does not start frozen or flagged paused.
        Time.timeScale = 1;
        inPause = false;
        // Outside FreeDrive, LevelDataManager restarts the current level by its number. FreeDrive
        // rebuilds its scenes here instead.
        if (RALVENIXGameConstants.GameMode != "FreeDrive")
        {
            GAHelper.LogEvent("start_level", "chapter_name", "pm");
            GAHelper.LogEvent("start_level", "sequence", RALVENIXGameConstants.GameSequence);
            Debug.Log("Sequence" + RALVENIXGameConstants.GameSequence);
            GAHelper.LogEvent("start_level", "Level", RALVENIXGameConstants.startLevelNo);
            GAHelper.LogEvent("start_level", "opening_coin_balance", ScoreManager.GetCoinBalance());
            GAHelper.LogEvent("start_level", "source", "pause_restart");

            LevelDataManager.instance.RestartLevel(GameManager.gameManager.thisLevelNumber);
        }
        else
        {
            GAHelper.LogEvent("start_level", "chapter_name", "fd");
            GAHelper.LogEvent("start_level", "opening_coin_balance", ScoreManager.GetCoinBalance());
            GAHelper.LogEvent("start_level", "source", "pause_restart");



            SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
            RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
            // The free drive day is reset to 1 before the city loads.
            RALVENIXGameConstants.FreeDriveCurrentCityDay = 1;
            // City loads in single mode, and Level_0_Freedrive and StarSpawn are then added on top
            // of it.
            SceneManager.LoadScene("City");
            SceneManager.LoadScene("Level_0_Freedrive", LoadSceneMode.Additive);
            SceneManager.LoadScene("StarSpawn", LoadSceneMode.Additive);
        }
    }

    public void RestartNo()
    {
        pausePanel.SetActive(true);
        reallyWantToRestartPanel.SetActive(false);
        if (GameManager.gameManager.isFreeMode)
        {
            pausePanel.SetActive(false);
        }
        else
        {
            pausePanel.SetActive(true);
        }
    }

    public void OpenSettings()
    {
        GAHelper.LogEvent("Settings");

        // Settings is added before Pause is unloaded. The time scale is reset only when Pause was
        // found loaded.
        Application.LoadLevelAdditive("Settings");

        UIManager.ui.onScreenUIPanel.SetActive(false);

        if (GetLoadedSceneByName("Pause"))
        {
            SceneManager.UnloadScene("Pause");
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Scans only the currently loaded scenes for an exact name match.
    /// </summary>
    public bool GetLoadedSceneByName(string name)
    {
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            if (SceneManager.GetSceneAt(i).name == name)
                return true;
        }
        return false;
    }

    void Update()
    {
        // The unlock blip follows the shared flag every frame.
        if (RALVENIXGameConstants.CarUnlockBlip == true)
        {
            carUnlockBlip.SetActive(true);
        }
        else
        {
            carUnlockBlip.SetActive(false);
        }



        if (Input.GetKeyUp(KeyCode.Escape))
        {

            // Escape only closes an open confirmation panel. With none open, this handler changes
            // nothing.
            if (reallyWantToQuitPanel.activeSelf || reallyWantToRestartPanel.activeSelf)
            {
                reallyWantToQuitPanel.SetActive(false);
                reallyWantToRestartPanel.SetActive(false);
                if (GameManager.gameManager.isFreeMode)
                {
                    pausePanel.SetActive(false);
                }
                else
                {
                    pausePanel.SetActive(true);
                }
            }
        }
    }

    //Music stuff
    public void UpdateSFX()
    {
        // The slider value is stored globally, applied to the AudioManager effects source, then
        // each ControlSFX refreshes its own volume.
        RALVENIXGameConstants.sfx = sfxSlider.value;
        AudioManager.aud.fx.volume = RALVENIXGameConstants.sfx;
        ControlSFX[] sfxControls = FindObjectsOfType<ControlSFX>();
        if (sfxControls.Length > 0)
        {
            for (int i = 0; i < sfxControls.Length; i++)
            {
                sfxControls[i].UpdateVolume();
            }
        }
    }
    public void UpdateMusic()
    {
        // Same flow as UpdateSFX, for the music source and each ControlMusic.
        RALVENIXGameConstants.music = musicSlider.value;
        AudioManager.aud.music.volume = RALVENIXGameConstants.music;
        ControlMusic[] musicControls = FindObjectsOfType<ControlMusic>();
        if (musicControls.Length > 0)
        {
            for (int i = 0; i < musicControls.Length; i++)
            {
                musicControls[i].UpdateVolume();
            }
        }
    }
    /// <summary>
    /// A stored 0 is treated as muted and flips to 1, which means on; a missing key reads as on, so
    /// the first tap mutes. The analytics label is the old state, not the new one.
    /// </summary>
    public void toggleMusic()
    {
        if (PlayerPrefs.GetInt("MUSIC_STATE", 1) == 0)
        {
            GAHelper.LogEvent("pause_screen", "music", "off");
            PlayerPrefs.SetInt("MUSIC_STATE", 1);
            PlayerPrefs.Save();
            musicButton.image.sprite = audioOnButton;

        }
        else
        {
            musicButton.image.sprite = audioMuteButton;
            GAHelper.LogEvent("pause_screen", "music", "on");
            PlayerPrefs.SetInt("MUSIC_STATE", 0);
            PlayerPrefs.Save();
        }

        // After the stored state flips, each ControlMusic refreshes so the change is heard at
        // once.
        ControlMusic[] musicControls = FindObjectsOfType<ControlMusic>();
        if (musicControls.Length > 0)
        {
            for (int i = 0; i < musicControls.Length; i++)
            {
                musicControls[i].UpdateVolume();
            }
        }
    }
    public void toggleSFX()
    {
        // Same rules as toggleMusic on SFX_STATE. A stored 0 logs "off", stores 1 and shows the on
        // sprite.
        if (PlayerPrefs.GetInt("SFX_STATE", 1) == 0)
        {
            GAHelper.LogEvent("pause_screen", "sfx", "off");
            PlayerPrefs.SetInt("SFX_STATE", 1);
            PlayerPrefs.Save();
            sfxButton.image.sprite = audioOnButton;

        }
        else
        {
            sfxButton.image.sprite = audioMuteButton;
            GAHelper.LogEvent("pause_screen", "sfx", "on");
            PlayerPrefs.SetInt("SFX_STATE", 0);
            PlayerPrefs.Save();
        }

        ControlSFX[] sfxControls = FindObjectsOfType<ControlSFX>();
        if (sfxControls.Length > 0)
        {
            for (int i = 0; i < sfxControls.Length; i++)
            {
                sfxControls[i].UpdateVolume();
            }
        }
    }

    public void GarageBtn()
    {
        // The garage flag makes Yes load Garage with GarageFromPauseScreen set.
        pausePanel.SetActive(false);
        reallyWantToQuitPanel.SetActive(true);
        OnClickedGarageBtn = true;
    }

}
