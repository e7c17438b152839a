using System;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>Gameplay: level set-up, the HUD, driving, cameras, parking and the win payout.</summary>
public class DrivingAndParkingTests : GameTest
{
	/// <summary>Boots and starts License level 1 (Sedan) from the map, through the tutorial start.</summary>
	void StartLicenseLevel()
	{
		Boot();
		Run("tap Intro.TapToContinue", "tap ChapterSelect.OpenChapter License", "tap LevelSelect.StartLevel Level_1_1",
			"tap LevelSelect.BeginCrazyTownLevel", "tap CrazyTutorial.StartGame", "wait 1");
	}

	/// <summary>
	/// Starts a later License level from the map. Once levels 1 and 2 have stars (as their wins leave them) the map places five
	/// levels at random, a car-less one with an owned car (the play button): it is opened again until it offers the level.
	/// </summary>
	void StartOfferedLevel(int level)
	{
		for (int i = 1; i <= 2; i++) PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "License_1_" + i, 3);
		Run("tap Intro.TapToContinue", "tap ChapterSelect.OpenChapter License");
		for (int i = 0; i < 30 && !Offered(level); i++) Run("tap LevelSelect.BackFunctionality", "tap ChapterSelect.OpenChapter License");
		Assert.True(Offered(level));
		Assert.True(P31Prefs.getBool("CarIsUnlock_" + GameConstants.CrazyCarName[level - 1]));
		StartLevel("License", level);
	}

	/// <summary>The level's blip stands on one of the map's places.</summary>
	static bool Offered(int level)
	{
		GameMap map = UnityEngine.Object.FindObjectOfType<GameMap>();
		Vector3 blip = map.allLevelBlips[level - 1].GetComponent<RectTransform>().position;
		return map.allBlipLocations.Exists(l => l.position == blip);
	}

	static GameManager Gm => GameManager.gameManager;

	static int Coins => P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE, 0);

	[Fact]
	public void LevelSetUpSpawnsTheLevelCarGivesItsLivesAndPlaysTheHudIntro()
	{
		StartLicenseLevel();
		Assert.True(SceneLoaded("City") && SceneLoaded("Level_1_1") && SceneLoaded("HUD"));
		Assert.Equal("Sedan", Gm.myCar.GetComponent<Cars>().carName);
		Assert.Equal(3, Gm.maxDamage);
		Assert.Equal(3, Gm.currentDamage);
		Assert.Equal(1, PlayerPrefs.GetInt("playcount"));
		Assert.Equal(GameManager.AllGameStates.WAITING, Gm.currentGameState);
		var intro = UnityEngine.Object.FindObjectOfType<InGameIntro>();
		Run("tap InGameIntro.Continue", "tap InGameIntro.Continue");
		Assert.False(intro.gameObject.activeSelf);
		// the first time the control layout is asked for, then never again
		Run("tap InGameHUD.StartGame");
		Assert.True(GameObject.Find("ControlSelect") != null);
		Assert.Equal(1, PlayerPrefs.GetInt("InitalControlSetup"));
		Run("tap ControlSelect.OnContinue", "tap InGameHUD.ContinuePressedSelectControlScreen", "wait 3");
		Assert.True(UIManager.ui.onScreenUIPanel.activeSelf);
		Assert.Equal("3/3", UIManager.ui.damageText.text);
	}

	[Fact]
	public void DrivingStartsOnTouchAndSteersByWheelButtonsOrTiltScaledBySensitivity()
	{
		Boot();
		StartLevel();
		Assert.Equal(GameManager.AllGameStates.INGAME, Gm.currentGameState);
		Run("tap UIManager.Accelerator 1", "wait 1");
		Assert.True(Gm.myCar.speed > 20f);
		Assert.Equal(Convert.ToInt16(Gm.myCar.speed).ToString(), UIManager.ui.speedText.text);
		Run("tap UIManager.Brake 1", "wait 1");
		Assert.Equal(0f, Gm.myCar.speed);

		// wheel (CurrentControl 0): half a turn steers half, at the default sensitivity 1
		Assert.Equal(GameManager.allDrivesLocal.STEERING, Gm.currentDriveLocal);
		Run("tap Steering.Turn 0.5");
		Assert.Equal(0.5f, Gm.myCar.steer, 3);
		// tilt (CurrentControl 2): x·|x|·sensitivity·2
		RALVENIXGameConstants.CurrentControl = 2;
		Run("tap UIManager.UpdateDrive", "tilt 0.5");
		Assert.Equal(0.5f, Gm.myCar.steer, 3);
		PlayerPrefs.SetFloat("sensitivitySedan", 0);
		Run("tilt 0.5");
		Assert.Equal(0.2f, Gm.myCar.steer, 3);
		// buttons (CurrentControl 1): a sensitivity past the table is clamped, not an error
		RALVENIXGameConstants.CurrentControl = 1;
		PlayerPrefs.SetFloat("sensitivitySedan", 9);
		Run("tap UIManager.UpdateDrive");
		string output = Run("tap SteerRight/DrivingButtons.isDown", "wait 0.1");
		Assert.DoesNotContain("IndexOutOfRange", output);
		Assert.True(Gm.myCar.steer > 0f);
	}

	[Fact]
	public void BlinkersSwitchOffAfterEightSecondsAndTheHornSounds()
	{
		Boot();
		StartLevel();
		Run("tap Blinkers.StartBlinker");
		Assert.True(Gm.myCar.isLeftBlinkerOn);
		Run("wait 8");
		Assert.False(Gm.myCar.isLeftBlinkerOn);
		AudioManager.aud.fx.PlayOneShot(null);
		Run("tap Cars.Honk");
		Assert.Same(AudioManager.aud.honkAudio, AudioManager.aud.fx.lastOneShot);
	}

	[Fact]
	public void BackCamCyclesAndSavesTheViewAndNormalCamTogglesReverse()
	{
		Boot();
		StartLevel();
		var cam = Camera.main.GetComponent<CarCameras>();
		// the camera follows the level's car, from the default view
		Assert.Same(Gm.myCar.transform, cam.target);
		Assert.Equal(Cars.allCamPos.normal, Gm.myCar.GetComponent<Cars>().currentCamPos);
		int before = GameConstants.camCounter;
		Run("tap CarCameras.BackCam");
		Assert.NotEqual(before, GameConstants.camCounter);
		Assert.Equal(GameConstants.camCounter, PlayerPrefs.GetInt("cam"));
		Run("tap CarCameras.NormalCam");
		Assert.True(cam.isForcedBackCam);
		Run("tap CarCameras.NormalCam");
		Assert.False(cam.isForcedBackCam);
		// a restart applies the saved view (1: dash) again
		Assert.Equal(1, GameConstants.camCounter);
		Run("key Escape", "tap Pause.Restart", "tap Pause.RestartYes", "wait 3");
		Assert.Equal(Cars.allCamPos.interior, Gm.myCar.GetComponent<Cars>().currentCamPos);
		// on through bonnet and far to third person (saved as 0), then dash again
		Run("tap CarCameras.BackCam", "tap CarCameras.BackCam", "tap CarCameras.BackCam");
		Assert.Equal(Cars.allCamPos.normal, Gm.myCar.GetComponent<Cars>().currentCamPos);
		Assert.Equal(0, GameConstants.camCounter);
		Run("tap CarCameras.BackCam");
		Assert.Equal(Cars.allCamPos.interior, Gm.myCar.GetComponent<Cars>().currentCamPos);
	}

	[Fact]
	public void ParkingTooFastDoesNotCountUntilTheCarStopsThenTheLastSpotWins()
	{
		Boot();
		StartLevel();
		var spot1 = GameObject.Find("Spot1").GetComponent<MainParker>();
		Run("tap UIManager.Accelerator 1", "wait 1", "trigger enter Spot1Zone");
		// the checkpoint counts at any speed and lights the next spot for arrow and compass
		Assert.False(spot1.enabled);
		var spot2 = GameObject.Find("Spot2").GetComponent<MainParker>();
		Assert.Same(spot2.gameObject, Gm.currentParkingspot);
		Assert.Equal(spot2.transform.position + Vector3.up * 5, GameObject.Find("CheckpointArrow").transform.position);
		Assert.Same(spot2.transform, UnityEngine.Object.FindObjectOfType<Compass>().T.root);
		Run("trigger enter Spot2Zone1", "trigger enter Spot2Zone2", "trigger enter Spot2Zone3", "trigger enter Spot2Zone4", "wait 0.5");
		Assert.Equal(4, spot2.checks);
		Assert.True(spot2.enabled);
		Assert.Equal(GameManager.AllGameStates.INGAME, Gm.currentGameState);
		Run("tap UIManager.Accelerator 0", "tap UIManager.Brake 1", "wait 1");
		Assert.True(SceneLoaded("InterimScreen"));
	}

	[Theory]
	[InlineData(3, 30)]
	[InlineData(2, 20)]
	[InlineData(1, 10)]
	public void LicenseWinPaysTheCarsStarCoinsByLivesLeftKeepsBestStarsAndUnlocksTheNextLevel(int lives, int coins)
	{
		Boot();
		StartLevel();
		PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "License_1_1", 2);
		Gm.currentDamage = lives;
		ParkAtTheEnd();
		Assert.Equal(coins, Coins);
		Assert.Equal(Math.Max(lives, 2), PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "License_1_1"));
		Assert.Equal(2, PlayerPrefs.GetInt("LastUnlockedLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "License_1_2"));
		Assert.True(SceneLoaded("InterimScreen"));
	}

	[Fact]
	public void AcademyWinPaysFromTheStarAndBonusTables()
	{
		Boot();
		RALVENIXGameConstants.IsAcademyModeUnlocked = 1;
		StartLevel("Academy");
		string output = ParkAtTheEnd();
		Assert.DoesNotContain("IndexOutOfRange", output);
		// three new stars: 10 + 20 + 30, and a bonus of 5 for each star
		Assert.Equal(75, Coins);
		Assert.Equal(3, PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "Level_1_1"));
		Assert.True(SceneLoaded("InterimScreen"));
	}

	[Fact]
	public void FreeDrivePaysEachCheckpointEntrySpawnsStarsAndSwapsCitySections()
	{
		Boot();
		RALVENIXGameConstants.IsFreeDriveModeUnlocked = 1;
		StartLevel("FreeDrive");
		Assert.True(SceneLoaded("Level_0_Freedrive") && SceneLoaded("StarSpawn"));
		Run("trigger enter CoinGate1Zone", "trigger exit CoinGate1Zone", "trigger enter CoinGate1Zone");
		Assert.Equal(2 * RALVENIXGameConstants.FreeDriveCoins, Coins);
		Assert.Equal(GameManager.AllGameStates.INGAME, Gm.currentGameState);
		// the compass points at the star, which expires and respawns
		GameObject star = StarSpawner.starSpawn.spawnedStars[0];
		Assert.NotNull(star);
		Assert.Same(star.transform, UnityEngine.Object.FindObjectOfType<Compass>().T);
		Run("wait " + (GameConstants.StarSelfDestructTime + GameConstants.StarsRespawnTime + 0.5f));
		Assert.NotNull(StarSpawner.starSpawn.spawnedStars[0]);
		Assert.NotSame(star, StarSpawner.starSpawn.spawnedStars[0]);
		// the city gate loads the next city section (the start loads none), under the Loader for a moment
		Run("trigger enter CityGate", "wait 0.5");
		Assert.True(SceneLoaded("Loader") && !SceneLoaded("FreeDriveCity2"));
		Run("wait 1.5");
		Assert.True(SceneLoaded("FreeDriveCity2") && !SceneLoaded("Loader"));
	}

	[Fact]
	public void TimeTrialAndMultiCarLevelsSwitchToTheNextCarAtEachSpot()
	{
		// multi-car level 5 brings its own cars: each checkpoint hands over to the next one
		Boot();
		StartOfferedLevel(5);
		Assert.Equal("Car1", Gm.myCar.name);
		Run("trigger enter Spot1Zone");
		Assert.Equal("Car2", Gm.myCar.name);

		// time trial level 3: once the level's car is parked, its second car takes over and parks in the last spot,
		// to which a reverse pointer may point it
		Boot();
		StartOfferedLevel(3);
		Gm.allParkings[1].showReversePointer = true;
		string output = Run("trigger enter Spot1Zone1", "trigger enter Spot1Zone2", "trigger enter Spot1Zone3", "trigger enter Spot1Zone4", "wait 0.5");
		Assert.DoesNotContain("NullReferenceException", output);
		Assert.False(Gm.allParkings[0].gameObject.activeSelf);
		Assert.Equal("TrialTaxi", Gm.myCar.name);
		Assert.True(Gm.myCar.gameObject.activeSelf);
		Run("trigger enter Spot2Zone1", "trigger enter Spot2Zone2", "trigger enter Spot2Zone3", "trigger enter Spot2Zone4", "wait 0.5");
		Assert.True(SceneLoaded("InterimScreen"));
	}
}
