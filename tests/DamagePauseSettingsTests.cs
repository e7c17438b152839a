/*
 * Plays levels through scripted Run steps and checks how lives are lost, how a level is lost or
 * revived, how the city's AI and traffic react to triggers, and what the Pause and Settings
 * overlays change. Steps such as "collide Name", "trigger enter|stay|exit Name [Other]", "tap
 * UIManager.Accelerator 1" and "wait seconds" stand for contacts, pedal input and elapsed time.
 * Lives are read from GameManager.currentDamage, which counts down, and the state from
 * currentGameState. Tests run offline unless Boot gets a server URL or online: true, and
 * StartAcademyLevel sets the chapter and car before a level starts.
 */
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>Gameplay damage, traffic rules, losing and reviving, city life, and the Pause and Settings overlays.</summary>
public class DamagePauseSettingsTests : GameTest
{
	/// <summary>
	/// Read afresh on every use, so it follows the GameManager of whatever level is running, also
	/// after a restart.
	/// </summary>
	static GameManager Gm { get { return GameManager.gameManager; } }

	/// <summary>
	/// Academy level 1 (or the given one) driven with the given car: the chapter unlocked and the car owned and chosen,
	/// as coins and the garage would leave them, then the level is played from the Academy map.
	/// </summary>
	void StartAcademyLevel(string car, int level = 1)
	{
		// Boot comes first, then the unlock flag and car prefs, so StartLevel already sees them
		// when the level loads.
		Boot();
		RALVENIXGameConstants.IsAcademyModeUnlocked = 1;
		P31Prefs.setBool("CarIsUnlock_" + car, true);
		PlayerPrefs.SetString("CurrentCar", car);
		StartLevel("Academy", level);
	}

	[Fact]
	public void SedanLosesEveryOtherCrashAndWithoutVideoOrCoinsTheLevelIsLostAtOnce()
	{
		// License level 1 drives its own car, the Sedan (3 lives)
		Boot();
		StartLevel();
		// Lives after five crashes 1 s apart: the first is free and then every other one costs, 3,
		// 2, 2, 1, 1. The sixth at one life goes to GameOver at once, since offline there is no
		// video and no coins for a revive.
		int[] left = { 3, 2, 2, 1, 1 };
		foreach (int l in left)
		{
			Run("collide Wall", "wait 1");
			Assert.Equal(l, Gm.currentDamage);
		}
		Run("collide Wall", "wait 0.2");
		Assert.True(SceneLoaded("GameOver"));
		Assert.False(RALVENIXGameConstants.Level_win_lose);
	}

	[Fact]
	public void CrashCostsALifeAfterItsCooldownsButNotAgainstTheStreetOrWithCombo()
	{
		// the Bus (5 lives) pays for every crash
		StartAcademyLevel("Bus");
		Assert.Equal(5, Gm.currentDamage);
		// Contact with the street costs no life.
		Run("collide Street");
		Assert.Equal(5, Gm.currentDamage);
		Run("collide Wall");
		Assert.Equal(4, Gm.currentDamage);
		Assert.True(UIManager.ui.notificationPanel.activeSelf);
		Assert.Equal("4/5", UIManager.ui.damageText.text);
		// Contacts within 0.1 s of the counted crash cost nothing, while one 0.6 s after it does,
		// so the crash cooldown ends between those times.
		Run("collide Wall", "wait 0.1", "collide Wall");
		Assert.Equal(4, Gm.currentDamage);
		Run("wait 0.5", "collide Wall");
		Assert.Equal(3, Gm.currentDamage);
		// AI and traffic cars are crashes like any other
		Run("wait 1.1", "collide AICar", "wait 1.1", "collide TrafficCar");
		Assert.Equal(1, Gm.currentDamage);
		Assert.True(Gm.gotHitwithAi);
		// With the Combo pref at 1 a crash takes no life.
		PlayerPrefs.SetInt("Combo", 1);
		Run("wait 1.1", "collide Wall");
		Assert.Equal(1, Gm.currentDamage);
	}

	[Fact]
	public void HittingAPedestrianLosesTheLevel()
	{
		Boot();
		StartLevel();
		// the Sedan's first crash is free: the second one knocks the pedestrian down
		Run("trigger enter Pedestrian", "collide Pedestrian", "wait 1", "collide Pedestrian");
		// The pedestrian object is removed and gameOverByPedestrian set; GameOver follows within a
		// further second.
		Assert.True(RALVENIXGameConstants.gameOverByPedestrian);
		Assert.Null(GameObject.Find("Pedestrian"));
		Run("wait 1");
		Assert.True(SceneLoaded("GameOver"));
	}

	[Fact]
	public void TrafficRulesShowThePenaltyCostALifeOncePerOffenceAndLoseAtNone()
	{
		Boot();
		StartLevel();
		// Two stays in the same zone cost one life, once per offence.
		Run("trigger stay MinSpeedZone", "trigger stay MinSpeedZone");
		Assert.Equal(2, Gm.currentDamage);
		Assert.Equal("-" + RALVENIXGameConstants.RoadSignsCoinsPenalty + " Don't break the speed limit! max", UIManager.ui.rewardPenaltyText.text);
		Assert.Equal(0, ScoreManager.GetCoinBalance());
		// Leaving the zone ends that offence; after 1.5 s of throttle the two zones cost one more
		// life, 2 to 1.
		Run("trigger exit MinSpeedZone", "tap UIManager.Accelerator 1", "wait 1.5", "trigger stay MaxSpeedZone", "trigger stay MinSpeedZone", "tap UIManager.Accelerator 0");
		Assert.Equal(1, Gm.currentDamage);
		// A stop sign entered from the wrong side costs nothing, and leaving it clears
		// collidedWithWrongSide.
		Run("trigger enter StopWrongSide", "trigger enter StopSign", "trigger exit StopSign");
		Assert.Equal(1, Gm.currentDamage);
		Assert.False(Object.FindObjectOfType<StopSign>().collidedWithWrongSide);
		// At one life the double line loses the level: the marking is removed and GameOver loads
		// within 0.2 s.
		Run("trigger enter DoubleLine", "wait 0.2");
		Assert.Null(GameObject.Find("DoubleLine"));
		Assert.True(SceneLoaded("GameOver"));
	}

	[Fact]
	public void StopSignCostsALifeUnlessTheCarStops()
	{
		Boot();
		StartLevel();
		// Passing the stop sign at rest counts as stopping; after 1 s of throttle the same pass
		// costs a life.
		Run("trigger enter StopSign", "trigger stay StopSign", "trigger exit StopSign");
		Assert.Equal(3, Gm.currentDamage);
		Run("tap UIManager.Accelerator 1", "wait 1", "trigger enter StopSign", "trigger stay StopSign", "trigger exit StopSign");
		Assert.Equal(2, Gm.currentDamage);
		Assert.Equal("-" + RALVENIXGameConstants.RoadSignsCoinsPenalty + " Stop at the stop sign!", UIManager.ui.rewardPenaltyText.text);
	}

	[Fact]
	public void AIParkingFirstAndTheTimeTrialsClockLoseTheLevel()
	{
		Boot();
		StartLevel();
		// An AI racer parking in Spot1Zone leaves the game running after 1 s and loses it by 2 s.
		Run("trigger enter Spot1Zone AIRacer", "wait 1");
		Assert.Equal(GameManager.AllGameStates.INGAME, Gm.currentGameState);
		Run("wait 1");
		Assert.True(SceneLoaded("GameOver"));

		// level 3, offered on the Academy map, is a time trial of 30 s from the first touch
		StartAcademyLevel("Sedan", 3);
		Run("wait 29");
		Assert.Equal("1", UIManager.ui.timer.text);
		Run("wait 1");
		Assert.True(SceneLoaded("GameOver"));
	}

	[Fact]
	public void RevivePanelThenVideoRefillsLivesAndTimeoutLoadsGameOver()
	{
		// A local GameServer serving the data folder puts the game online, so a revive by video is
		// offered.
		var server = new GameServer(Path.Combine(DataPath, "server"));
		Boot(server.Start());
		StartLevel();
		// At one life the double line opens the revive panel instead of GameOver; with no coins
		// only the video button is usable.
		Gm.currentDamage = 1;
		Run("trigger enter DoubleLine");
		Assert.Equal(GameManager.AllGameStates.REVIVE, Gm.currentGameState);
		Assert.True(UIManager.ui.revivePanel.activeSelf);
		Assert.True(UIManager.ui.reviveVideoButton.interactable);
		Assert.False(UIManager.ui.reviveCoinsButton.interactable);
		Run("tap UIManager.ReviveByVideo");
		Assert.Equal(new[] { "rewarded" }, IronSource.Shown);
		Assert.Equal(GameManager.AllGameStates.INGAME, Gm.currentGameState);
		Assert.Equal(Gm.maxDamage, Gm.currentDamage);
		Assert.False(UIManager.ui.revivePanel.activeSelf);

		Gm.currentDamage = 1;
		Run("trigger stay MinSpeedZone");
		// The second revive asks Revive_Coins_2; the panel waits more than 6 s and less than 7 s
		// before GameOver loads.
		Assert.Equal(RALVENIXGameConstants.Revive_Coins_2.ToString(), UIManager.ui.reviveCoinsText.text);
		Run("wait 6");
		Assert.False(SceneLoaded("GameOver"));
		Run("wait 1");
		Assert.True(SceneLoaded("GameOver"));
		server.Stop();
	}

	[Fact]
	public void ReviveByCoinsPaysTheFirstSecondThenThirdPriceAndPlayGoesOn()
	{
		// the Bus (5 lives) pays for every crash
		StartAcademyLevel("Bus");
		// Each round gives 5 coins over the price and waits 2 s to pass the crash cooldown; it
		// expects 5 coins and the Bus's five lives afterwards. The fourth revive costs
		// Revive_Coins_3 again.
		foreach (int price in new[] { RALVENIXGameConstants.Revive_Coins_1, RALVENIXGameConstants.Revive_Coins_2, RALVENIXGameConstants.Revive_Coins_3, RALVENIXGameConstants.Revive_Coins_3 })
		{
			P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, price + 5);
			Gm.currentDamage = 1;
			Run("wait 2", "collide Wall");
			Assert.Equal(GameManager.AllGameStates.REVIVE, Gm.currentGameState);
			Assert.Equal(price.ToString(), UIManager.ui.reviveCoinsText.text);
			Assert.True(UIManager.ui.reviveCoinsButton.interactable);
			Run("tap UIManager.ReviveByCoins");
			Assert.Equal(5, ScoreManager.GetCoinBalance());
			Assert.Equal(GameManager.AllGameStates.INGAME, Gm.currentGameState);
			Assert.Equal(5, Gm.currentDamage);
		}
		// too few coins for this revive's price, though more than the first one
		P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, RALVENIXGameConstants.Revive_Coins_3 - 1);
		Gm.currentDamage = 1;
		Run("wait 2", "collide Wall");
		// One coin short keeps the coin button disabled, and tapping it anyway leaves the coins
		// and the REVIVE state as they are.
		Assert.False(UIManager.ui.reviveCoinsButton.interactable);
		Run("tap UIManager.ReviveByCoins");
		Assert.Equal(RALVENIXGameConstants.Revive_Coins_3 - 1, ScoreManager.GetCoinBalance());
		Assert.Equal(GameManager.AllGameStates.REVIVE, Gm.currentGameState);
	}

	[Fact]
	public void CityLifeMovesStopsAndOpens()
	{
		Boot();
		StartLevel();
		var ai = GameObject.Find("AICar");
		Run("wait 1");
		Assert.Equal(Vector3.zero, ai.transform.position);
		// The AI car stays at the origin until its FrontDetector leaves AIStop, then covers over 5
		// m in 1 s, and it stops again on re-entering.
		Run("trigger exit AIStop FrontDetector", "wait 1");
		Assert.True(ai.transform.position.z > 5f);
		Run("trigger enter AIStop FrontDetector");
		Vector3 stopped = ai.transform.position;
		Run("wait 1");
		Assert.Equal(stopped, ai.transform.position);

		var traffic = GameObject.Find("TrafficCar");
		Run("key S", "wait 11");
		Assert.InRange(traffic.transform.position.z, 1f, 80f);
		// The stop sensor sets the traffic car's stopped flag, which halts its straight-ahead
		// movement.
		Run("trigger enter TrafficStopSign StopSensor");
		Assert.True(traffic.GetComponent<TSSimpleCar>().stopped);

		var bus = GameObject.Find("AIBus").GetComponent<SWS.minimalMove>();
		// The AI bus stops while something is in its trigger and is back at speed 5 one second
		// after it leaves.
		Run("trigger enter AIBus");
		Assert.Equal(0f, bus.speed);
		Run("trigger exit AIBus", "wait 1");
		Assert.Equal(5f, bus.speed);

		var racer = GameObject.Find("AIRacer").GetComponent<SWS.bezierMove>();
		Assert.Equal(1f, racer.speed);
		Assert.True(GameObject.Find("AIRacer").transform.position.z > 0f);

		Assert.True(GameObject.Find("Pedestrian").transform.position.x > 1f);
		Run("trigger enter CattleZone", "trigger enter Gate");
		Assert.Equal("Move", Object.FindObjectOfType<Cattle>().myAnimator.lastTrigger);
		Assert.Equal("Exit_Stoper_Animation", GameObject.Find("Barrier").GetComponent<Animator>().lastPlayed);
		// an AI car with no waypoints container assigned
		ai.GetComponent<SAICSmartAICar>().waypointsContainer = null;
		// The SAICSmartAICar update returns at once without a container, so 0.1 s more prints no
		// exception.
		Assert.DoesNotContain("Exception", Run("wait 0.1"));
	}

	[Fact]
	public void PauseStopsTimeResumesAndRestartsTheLevel()
	{
		Boot();
		StartLevel();
		Run("key Escape");
		Assert.True(SceneLoaded("Pause"));
		Assert.Equal(0f, Time.timeScale);
		Run("tap Pause.Resume");
		Assert.False(SceneLoaded("Pause"));
		Assert.Equal(1f, Time.timeScale);

		// two crashes: the Sedan's first one is free
		Run("collide Wall", "wait 1", "collide Wall");
		Assert.Equal(2, Gm.currentDamage);
		// RestartNo returns to the pause panel; RestartYes and 3 s reload Level_1_1 with the
		// Sedan's three lives back.
		Run("tap UIManager._Pause", "tap Pause.Restart", "tap Pause.RestartNo");
		Assert.True(Pause.pause.pausePanel.activeSelf);
		Run("tap Pause.Restart", "tap Pause.RestartYes", "wait 3");
		Assert.True(SceneLoaded("Level_1_1"));
		Assert.False(SceneLoaded("Pause"));
		Assert.Equal(3, Gm.currentDamage);
	}

	[Fact]
	public void FreeDriveRestartFromPauseStartsUnpaused()
	{
		Boot();
		RALVENIXGameConstants.IsFreeDriveModeUnlocked = 1;
		StartLevel("FreeDrive");
		// Restarting FreeDrive from Pause also clears the pause: time runs at 1 and Pause.inPause
		// is false.
		Run("key Escape", "tap Pause.Restart", "tap Pause.RestartYes");
		Assert.True(SceneLoaded("Level_0_Freedrive") && !SceneLoaded("Pause"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Pause.inPause);
	}

	[Fact]
	public void PauseHomeLevelSelectAndGarageAskFirst()
	{
		Boot();
		StartLevel();
		Run("key Escape", "tap Pause.Home");
		Assert.True(Pause.pause.reallyWantToQuitPanel.activeSelf);
		// No closes the quit question; the level select confirmed with Yes also restores timeScale
		// 1.
		Run("tap Pause.No", "tap Pause.LevelSelect", "tap Pause.Yes");
		Assert.True(SceneLoaded("LevelSelectLicenseTest"));
		Assert.Equal(1f, Time.timeScale);

		Boot();
		StartLevel();
		Run("key Escape", "tap Pause.GarageBtn", "tap Pause.Yes");
		Assert.True(SceneLoaded("Garage"));
		Assert.True(RALVENIXGameConstants.GarageFromPauseScreen);

		Boot();
		StartLevel();
		Run("key Escape", "tap Pause.Home", "tap Pause.Yes");
		Assert.True(SceneLoaded("ChapterSelect"));
	}

	[Fact]
	public void PauseSettingsAudioControlsAndSensitivity()
	{
		Boot();
		StartLevel();
		// a fresh profile plays music and effects: the first taps mute them
		Run("key Escape", "tap Pause.toggleMusic", "tap Pause.toggleSFX", "tap Pause.SelectControl 1");
		Assert.Equal(0, PlayerPrefs.GetInt("MUSIC_STATE"));
		Assert.Equal(0, PlayerPrefs.GetInt("SFX_STATE"));
		Assert.Equal(1, PlayerPrefs.GetInt("drive"));
		// Control 1 stores drive 1 and mirrors the controls panel with an x scale of -1.
		Assert.Equal(-1f, UIManager.ui.controlsPanel.transform.localScale.x);
		Pause.pause.musicSlider.value = 3;
		Pause.pause.sensitivitySlider.value = 5;
		// Music is toggled back on before UpdateMusic reads the slider: 3 becomes
		// RALVENIXGameConstants.music and the manager's AudioSource volume 0.5. Sensitivity is
		// saved per car, here as sensitivitySedan.
		Run("tap Pause.toggleMusic", "tap Pause.UpdateMusic", "tap Pause.ChangeSensitivity");
		Assert.Equal(3f, RALVENIXGameConstants.music);
		Assert.Equal(0.5f, Gm.GetComponent<AudioSource>().volume);
		Assert.Equal(5f, PlayerPrefs.GetFloat("sensitivitySedan"));
		Run("tap Pause.OpenSettings");
		Assert.True(SceneLoaded("Settings"));
		Assert.False(SceneLoaded("Pause"));
		Run("tap Settings.GoBack");
		Assert.True(SceneLoaded("Pause"));
		Assert.False(SceneLoaded("Settings"));
	}

	[Fact]
	public void SettingsControlsFlipSensitivityAudioAndTransmission()
	{
		Boot();
		StartLevel();
		Run("key Escape", "tap Pause.OpenSettings", "wait 1");
		// Time stays stopped while Settings is open from Pause.
		Assert.Equal(0f, Time.timeScale);
		Run("tap Settings.SelectButtons");
		Assert.Equal(GameManager.allDrivesLocal.BUTTONS, Gm.currentDriveLocal);
		Assert.True(UIManager.ui.steerButtons.activeSelf);
		Run("tap Settings.SelectAccelerometer");
		Assert.Equal(GameManager.allDrivesLocal.ACCELEROMETER, Gm.currentDriveLocal);
		Run("tap Settings.SelectLHC");
		Assert.Equal(1, PlayerPrefs.GetInt("drive"));
		Assert.True(UIManager.ui.steeringWheel.activeSelf);
		Settings.settings.flipControlsToggle.isOn = false;
		// With the toggle off, FlipControls stores drive 2 and ControlsFlipped false.
		Run("tap Settings.FlipControls");
		Assert.Equal(2, PlayerPrefs.GetInt("drive"));
		Assert.False(RALVENIXGameConstants.ControlsFlipped);
		Settings.settings.tiltSensitivitySlider.value = 4;
		Run("tap Settings.ChangeSensitivity");
		Assert.Equal(4f, PlayerPrefs.GetFloat("sensitivitySedan"));
		// The mutes zero MUSIC_STATE, SFX_STATE, Volume and AudioListener.volume; the manual
		// transmission button shows the gear panel.
		Run("tap Settings.MuteMusic", "tap Settings.MuteSFX", "tap Settings.ShowAudioPanel", "tap Settings.MaultransmissionBtn");
		Assert.Equal(0, PlayerPrefs.GetInt("MUSIC_STATE"));
		Assert.Equal(0, PlayerPrefs.GetInt("SFX_STATE"));
		Assert.Equal(0, PlayerPrefs.GetInt("Volume"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(UIManager.ui.gearPanel.activeSelf);
		Run("tap Settings.ShowTutorials");
		Assert.True(Settings.settings.tutorialsPanel.activeSelf);
		Assert.False(Settings.settings.controlsPanel.activeSelf);
	}

	[Fact]
	public void SettingsLinksAlertOfflineAndPrivacyOpens()
	{
		Boot();
		StartLevel();
		Run("key Escape", "tap Pause.OpenSettings", "tap Settings.MoreGames", "tap Settings.WhatsappShare", "tap Settings.OnGameCenter", "tap Settings.PrivacyPolicy");
		// Offline, the three link buttons each raise the no-internet alert, while the privacy
		// policy still opens its URL.
		Assert.Equal(3, EtceteraAndroid.Alerts.Count(a => a.StartsWith("NO INTERNET CONNECTION.")));
		Assert.Equal(new[] { RALVENIXGameConstants.PrivacyPolicyUrl }, Engine.OpenedUrls);
		// Escape leaves Settings for Pause and clears SettingsOpen.
		Run("key Escape");
		Assert.True(SceneLoaded("Pause"));
		Assert.False(RALVENIXGameConstants.SettingsOpen);

		// Online, more games opens the store in the browser.
		Boot(online: true);
		Run("tap Intro.TapToContinue", "tap ChapterSelect.OpenChapter License", "tap LevelSelect.SettingsBtn", "tap Settings.MoreGames");
		Assert.Equal(new[] { "https://play.google.com" }, Engine.OpenedUrls);
	}
}
