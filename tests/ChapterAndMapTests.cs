/*
 * Checks the menus between the title and a running level by driving the game with scripted steps
 * and reading its state afterwards. Each test calls Boot and may then set prefs, unlock flags or
 * coins. It passes Run command strings such as "tap Class.Method argument", "tap
 * Object/Class.Method", "key Escape" or "wait seconds". It then asserts on which scenes are
 * loaded, on static RALVENIXGameConstants and GameConstants fields, on prefs and on which popups
 * are active. Stars writes a level's star count and ToLicenseMap reaches the License map from the
 * title; most tests build on these two.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Chapter select, the License/Academy/FreeDrive maps, the tutorial, the loading overlay and the back key.</summary>
public class ChapterAndMapTests : GameTest
{
	/// <summary>
	/// The tests look the object up again after reopening a scene, as
	/// FirstMapPutsLevelOneOnTheSedan does for the GameMap, instead of keeping the first one found.
	/// </summary>
	static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	/// <summary>
	/// The key is KEY_LEVELSTARS followed by chapter, "_1_" and the level number, so chapter
	/// "License" and level 7 end in "License_1_7". Tests call this before the map is opened or
	/// reopened, and only then does the map show the new stars.
	/// </summary>
	static void Stars(string chapter, int level, int stars)
	{
		PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_LEVELSTARS + chapter + "_1_" + level, stars);
	}

	/// <summary>Boots to the License map (prefs set by the caller after Boot apply from the title on).</summary>
	void ToLicenseMap()
	{
		// License opens through ChapterSelect.OpenChapter with no unlock, while the tests open
		// Academy and FreeDrive through ChapterUnlock.OpenChapter.
		Run("tap Intro.TapToContinue", "tap ChapterSelect.OpenChapter License");
		Assert.True(SceneLoaded("LevelSelectLicenseTest"));
	}

	[Fact]
	public void LockedChaptersShowTheLockedPopupAndTiles()
	{
		Boot();
		Run("tap Intro.TapToContinue");
		// offline the rate-us button gives way to the purchase button
		Assert.NotNull(GameObject.Find("puchaseButton"));
		Assert.Null(GameObject.Find("rateUsButton"));
		ChapterStatus tile = GameObject.Find("FreeDrive").GetComponent<ChapterStatus>();
		Assert.True(tile.lockImage.activeSelf);
		Assert.Equal("NEED 30", tile.lockcondition[1].text);
		Run("tap FreeDrive/ChapterStatus.toastedMsg");
		Assert.True(tile.toast.activeSelf);
		// The toast is checked gone 1.2 s after the tap, so it must hide within that time.
		Run("wait 1.2");
		Assert.False(tile.toast.activeSelf);

		// A locked chapter opens the locked popup and records the tapped chapter in
		// chapterUnlockPopupOption, 1 for Academy and 2 for FreeDrive; no map loads.
		Run("tap ChapterUnlock.OpenChapter Academy");
		Assert.True(ChapterSelect._inst.chapterLockedPopup.activeSelf);
		Assert.Equal(1, ChapterSelect.chapterUnlockPopupOption);
		Run("tap ChapterUnlock.OpenChapter FreeDrive");
		Assert.Equal(2, ChapterSelect.chapterUnlockPopupOption);
		Assert.Contains("Unlock FreeDrive for", ChapterSelect._inst.chapterLockedText.text);
		Assert.True(SceneLoaded("ChapterSelect") && !SceneLoaded("LevelSelect"));
	}

	[Fact]
	public void LockedPopupUnlocksTheChapterForCoins()
	{
		Boot();
		// One coin short of the Academy price, so the unlock opens the Store and leaves
		// IsAcademyModeUnlocked at 0.
		P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, RALVENIXGameConstants.UnlockAcademy_Coins - 1);
		Run("tap Intro.TapToContinue", "tap ChapterUnlock.OpenChapter Academy", "tap ChapterSelect.UnlockChapter");
		Assert.True(SceneLoaded("Store"));
		Assert.Equal(0, RALVENIXGameConstants.IsAcademyModeUnlocked);
		Run("key Escape");
		// Ten coins above the price, so paying exactly UnlockAcademy_Coins leaves a balance of 10.
		P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, RALVENIXGameConstants.UnlockAcademy_Coins + 10);
		Run("tap ChapterUnlock.OpenChapter Academy", "tap ChapterSelect.UnlockChapter");
		Assert.Equal(10, ScoreManager.GetCoinBalance());
		Assert.Equal(1, RALVENIXGameConstants.IsAcademyModeUnlocked);
		Assert.True(ChapterSelect._inst.chapterUnlockedPopup.activeSelf);
		Run("tap ChapterSelect.OpenUnlockedChapter");
		Assert.True(SceneLoaded("LevelSelect"));
	}

	[Fact]
	public void UnlockedChaptersOpenTheirMaps()
	{
		Boot();
		// Set after Boot and before the title tap, so chapter select already shows every tile
		// without its lock image.
		RALVENIXGameConstants.IsAcademyModeUnlocked = 1;
		RALVENIXGameConstants.IsFreeDriveModeUnlocked = 1;
		Run("tap Intro.TapToContinue");
		Assert.All(Object.FindObjectsOfType<ChapterStatus>(), t => Assert.False(t.lockImage.activeSelf));
		Run("tap ChapterUnlock.OpenChapter Academy");
		Assert.True(SceneLoaded("LevelSelect"));
		Assert.Equal("Academy", RALVENIXGameConstants.GameMode);
		Run("tap LevelSelect.BackButton", "tap ChapterUnlock.OpenChapter FreeDrive");
		Assert.True(SceneLoaded("LevelSelectFreeDrive"));
		Run("tap LevelSelect.BackButton", "tap ChapterSelect.OpenChapter License");
		Assert.True(SceneLoaded("LevelSelectLicenseTest"));
		Assert.Equal(GameStates.LEVEL_SELECT, RALVENIXGameConstants.gameState);
	}

	[Fact]
	public void BackKeyClosesOverlaysThenGoesBack()
	{
		Boot();
		// Escape closes the topmost layer first: the locked popup, leaving chapter select loaded;
		// the next Escape goes back to the title.
		Run("tap Intro.TapToContinue", "tap ChapterUnlock.OpenChapter Academy", "key Escape");
		Assert.False(ChapterSelect._inst.chapterLockedPopup.activeSelf);
		Assert.True(SceneLoaded("ChapterSelect"));
		Run("key Escape");
		Assert.True(SceneLoaded("Intro") && !SceneLoaded("ChapterSelect"));

		ToLicenseMap();
		// Builds three layers to unwind: the level-start popup for the locked Ambulance level, the
		// no-coins popup from buying with no coins, and the Store. Each Escape below removes one,
		// the Store, then the no-coins popup (GameSequence still 1 while the level-start popup is
		// up), then the level-start popup (GameSequence 0), and the last leaves the map.
		Run("tap LevelSelect.StartLevel Level_1_45", "tap LevelSelect.BuyCrazyVehicle", "tap LevelSelect.OpenStore 0");
		Assert.True(SceneLoaded("Store"));
		Run("key Escape");
		Assert.False(SceneLoaded("Store"));
		Run("key Escape");
		Assert.False(LevelSelect.instance.noCoinsPopup.activeSelf);
		Assert.Equal(1, RALVENIXGameConstants.GameSequence);
		Run("key Escape");
		Assert.False(LevelSelect.instance.levelStartPopup.activeSelf);
		Assert.Equal(0, RALVENIXGameConstants.GameSequence);
		Run("key Escape");
		Assert.True(SceneLoaded("ChapterSelect"));
	}

	[Fact]
	public void FirstMapPutsLevelOneOnTheSedan()
	{
		Boot();
		ToLicenseMap();
		GameMap map = Find<GameMap>();
		Assert.Equal("Sedan", GameConstants.CrazyCarName[0]);
		Assert.All(GameConstants.CrazyCarName.Skip(1).Take(40), c => Assert.Equal("", c));
		// On a fresh profile level 1's blip stands on location 2; after level 1 is starred, level
		// 2 takes both the Sedan slot and that location.
		Assert.Equal(map.allBlipLocations[2].position, map.allLevelBlips[0].GetComponent<RectTransform>().position);
		// Bundled data beyond the 41 cleared levels.
		Assert.Equal("DumpTruck", GameConstants.CrazyCarName[41]);
		// Once level 1 is played, level 2 takes its place on the Sedan.
		Stars("License", 1, 1);
		Run("tap LevelSelect.BackFunctionality", "tap ChapterSelect.OpenChapter License");
		map = Find<GameMap>();
		Assert.Equal(new[] { "", "Sedan" }, GameConstants.CrazyCarName.Take(2));
		Assert.Equal(map.allBlipLocations[2].position, map.allLevelBlips[1].GetComponent<RectTransform>().position);
	}

	[Fact]
	public void LaterMapsGiveCarlessLevelsUnlockedCars()
	{
		Boot();
		Stars("License", 1, 3);
		Stars("License", 2, 2);
		ToLicenseMap();
		// Only the first 41 slots are checked, since slot 41 onward holds bundled car names such
		// as DumpTruck.
		string[] assigned = GameConstants.CrazyCarName.Take(41).Where(c => c != "").ToArray();
		Assert.NotEmpty(assigned);
		Assert.All(assigned, c => Assert.Equal("Sedan", c));
		GameMap map = Find<GameMap>();
		// Five of the ten locations are occupied, and each occupied one carries a level blip.
		Assert.Equal(5, map.isLocationOccupied.Count(o => o));
		// The levels stand on the five locations picked at random.
		Assert.All(Enumerable.Range(0, 10).Where(i => map.isLocationOccupied[i]),
			i => Assert.Contains(map.allLevelBlips, b => b.GetComponent<RectTransform>().position == map.allBlipLocations[i].position));
	}

	[Fact]
	public void StarsResetOnceLevels1To85AreStarred()
	{
		Boot();
		// Levels up to 90 are starred, so the check also shows that stars past 85 are cleared
		// along with the rest.
		for (int i = 1; i <= 90; i++) Stars("License", i, 2);
		ToLicenseMap();
		Assert.All(Enumerable.Range(1, 90), i => Assert.Equal(0, ScoreManager.GetStarsFor(i)));
	}

	[Fact]
	public void AcademyLevelButtonsShowTheirStars()
	{
		Boot();
		RALVENIXGameConstants.IsAcademyModeUnlocked = 1;
		// Academy stars are written under the chapter text "Level", which is where the Academy
		// map's star buttons read them.
		Stars("Level", 2, 2);
		Run("tap Intro.TapToContinue", "tap ChapterUnlock.OpenChapter Academy", "wait 1");
		LevelStatus two = Object.FindObjectsOfType<LevelStatus>().First(s => s.name == "2");
		Assert.Equal(new[] { "StarON", "StarON", "StarOff" }, two.star.Select(s => s.GetComponent<Image>().sprite.name));
		Assert.False(two.LockImg.activeSelf);
	}

	[Fact]
	public void StartLevelShowsThePopupWithDialogueAndCar()
	{
		Boot();
		ToLicenseMap();
		Run("tap LevelSelect.StartLevel Level_1_7");
		LevelSelect map = LevelSelect.instance;
		Assert.True(map.levelStartPopup.activeSelf);
		// Level 7's dialogue is entry 6 of CrazyCharacterDialogue1, the level number less one.
		Assert.Equal(GameConstants.CrazyCharacterDialogue1[6], Find<LevelStartDialoguePopup>().LevelText.text);
		Assert.True(map.levelStartPopupButtons[0].activeSelf);	// car-less level: the Sedan, owned
		Assert.Equal(7, RALVENIXGameConstants.startLevelNo);

		// Level 45 needs the locked Ambulance, so the owned-car button hides and the buy button
		// shows 4000, the price BuyingTheLevelCarTakesItsPrice takes.
		Run("key Escape", "tap LevelSelect.StartLevel Level_1_45");	// the Ambulance, locked
		Assert.False(map.levelStartPopupButtons[0].activeSelf);
		Assert.True(map.levelStartPopupButtons[1].activeSelf);
		Assert.Equal("4000", DynamicIcons.instance.carUnlockCoins.text);

		// Reopening a car-less level after a locked-car one checks that the popup switches its
		// buttons back.
		Run("key Escape", "tap LevelSelect.StartLevel Level_1_7");	// car-less again, after the Ambulance
		Assert.True(map.levelStartPopupButtons[0].activeSelf);
	}

	[Fact]
	public void StartLevelOfflineAfterGracePlaysShowsNoInternet()
	{
		Boot();
		// With gamesCompleted at Grace_plays and no connection, starting a level gives the
		// no-internet popup instead of the level-start popup.
		RALVENIXGameConstants.gamesCompleted = RALVENIXGameConstants.Grace_plays;
		ToLicenseMap();
		Run("tap LevelSelect.StartLevel Level_1_7");
		Assert.True(LevelSelect.instance.noInternetPopup.activeSelf);
		Assert.False(LevelSelect.instance.levelStartPopup.activeSelf);
		Assert.Equal(RALVENIXGameConstants.Grace_plays_message, LevelSelect.instance.noInternetText.text);
	}

	[Fact]
	public void StartLevelWithoutANumberChangesNothing()
	{
		Boot();
		ToLicenseMap();
		// Without the _1_N part the level number cannot be parsed; Run returns what was printed,
		// and the later valid tap shows no popup or GameSequence change was left behind.
		string printed = Run("tap LevelSelect.StartLevel Level");
		Assert.Contains("FormatException", printed);
		Assert.False(LevelSelect.instance.levelStartPopup.activeSelf);
		Assert.Equal(0, RALVENIXGameConstants.GameSequence);
		Run("tap LevelSelect.StartLevel Level_1_7");
		Assert.True(LevelSelect.instance.levelStartPopup.activeSelf);
	}

	[Fact]
	public void BuyingTheLevelCarTakesItsPrice()
	{
		Boot();
		// 5000 coins less the Ambulance's 4000 leaves 1000, and ownership is stored under
		// CarIsUnlock_Ambulance.
		P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, 5000);
		ToLicenseMap();
		Run("tap LevelSelect.StartLevel Level_1_45", "tap LevelSelect.BuyCrazyVehicle");
		Assert.Equal(1000, ScoreManager.GetCoinBalance());
		Assert.True(P31Prefs.getBool("CarIsUnlock_Ambulance"));
		Assert.True(LevelSelect.instance.carPurchasedPopup.activeSelf);
		// The unlocked-car panel's button starts the level, with that car.
		Run("tap LevelSelect.LevelCarUnlockedPanelPopup");
		Assert.True(SceneLoaded("City") && SceneLoaded("Level_1_45"));
		Assert.Equal("Ambulance", GameManager.gameManager.myCar.GetComponent<Cars>().carName);
	}

	[Fact]
	public void BuyingWithTooFewCoinsOffersTheStore()
	{
		Boot();
		P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, 3999);
		ToLicenseMap();
		Run("tap LevelSelect.StartLevel Level_1_45", "tap LevelSelect.BuyCrazyVehicle");
		Assert.Equal(3999, ScoreManager.GetCoinBalance());
		Assert.False(P31Prefs.getBool("CarIsUnlock_Ambulance"));
		Assert.True(LevelSelect.instance.noCoinsPopup.activeSelf);
		Run("tap LevelSelect.OpenStore 0");
		Assert.True(SceneLoaded("Store") && SceneLoaded("LevelSelectLicenseTest"));
	}

	[Fact]
	public void FirstLicenseLevelGoesThroughTheTutorial()
	{
		Boot();
		P31Prefs.setBool("CarIsUnlock_Ambulance", true);
		ToLicenseMap();
		Run("tap LevelSelect.StartLevel Level_1_45", "tap LevelSelect.BeginCrazyTownLevel");
		Assert.Equal("Ambulance", PlayerPrefs.GetString("CurrentCar"));
		// With the tutorial not yet done, the level loads CrazyTutorial instead of City; StartGame
		// then marks it done, loads City and the level and unloads the tutorial and the map.
		Assert.True(SceneLoaded("CrazyTutorial"));
		Assert.False(SceneLoaded("City"));
		Run("tap CrazyTutorial.StartGame");
		Assert.True(InGameHUD.tutorialCompleted);
		Assert.True(SceneLoaded("City") && SceneLoaded("Level_1_45"));
		Assert.False(SceneLoaded("CrazyTutorial") || SceneLoaded("LevelSelectLicenseTest"));
	}

	[Fact]
	public void LaterLicenseLevelLoadsUnderTheLoadingOverlay()
	{
		Boot();
		// With the tutorial marked done the level loads at once; level 40 also brings the
		// RailwayCrossing scene.
		InGameHUD.tutorialCompleted = true;
		ToLicenseMap();
		Run("tap LevelSelect.StartLevel Level_1_40", "tap LevelSelect.BeginCrazyTownLevel");
		Assert.Equal("Sedan", PlayerPrefs.GetString("CurrentCar"));	// car-less level
		Assert.True(SceneLoaded("City") && SceneLoaded("Level_1_40") && SceneLoaded("RailwayCrossing"));
		Assert.Equal(GameStates.GAME_PLAY, RALVENIXGameConstants.gameState);

		// The overlay outlives the map and the Loading scene, its tips move on, and it goes 3 s later.
		Assert.NotNull(Find<LoadingScene>());
		Assert.False(SceneLoaded("Loading"));
		Text tip = Find<LoadingTips>().loadingPercentage;
		string first = tip.text;
		Assert.StartsWith("LOADING...", first);
		// After 0.7 s the tip differs from the first one, and 3 s later the overlay is gone.
		Run("wait 0.7");
		Assert.NotEqual(first, tip.text);
		Run("wait 3");
		Assert.Null(Find<LoadingScene>());

		// The restart from Pause loads the same scenes.
		Run("touch", "key Escape", "tap Pause.Restart", "tap Pause.RestartYes", "wait 0.3");
		Assert.True(SceneLoaded("City") && SceneLoaded("Level_1_40") && SceneLoaded("RailwayCrossing"));
	}

	[Fact]
	public void AcademyAndFreeDriveLevelsStart()
	{
		Boot();
		RALVENIXGameConstants.IsAcademyModeUnlocked = 1;
		// Academy levels start straight from the map tap, with no level-start popup, and record
		// their number in startLevelNo.
		Run("tap Intro.TapToContinue", "tap ChapterUnlock.OpenChapter Academy", "tap LevelSelect.StartLevel Level_1_3");
		Assert.True(SceneLoaded("City") && SceneLoaded("Level_1_3"));
		Assert.Equal(3, RALVENIXGameConstants.startLevelNo);

		Boot();
		RALVENIXGameConstants.IsFreeDriveModeUnlocked = 1;
		// The Day button loads the FreeDrive city with StarSpawn and sets the day and dusk values
		// to 2 and 1.
		Run("tap Intro.TapToContinue", "tap ChapterUnlock.OpenChapter FreeDrive", "tap LevelSelect.StartLevel Day");
		Assert.True(SceneLoaded("City") && SceneLoaded("Level_0_Freedrive") && SceneLoaded("StarSpawn"));
		Assert.Equal(2, RALVENIXGameConstants.FreeDriveCurrentCityDay);
		Assert.Equal(1, RALVENIXGameConstants.FreeDriveCurrentCityDusk);
	}

	[Fact]
	public void MapButtonsOpenGarageSettingsAndGoBack()
	{
		Boot();
		ToLicenseMap();
		// Settings opens over the map, which stays loaded; the garage records in
		// GarageFromLevelSelect that the map opened it.
		Run("tap LevelSelect.SettingsBtn");
		Assert.True(SceneLoaded("Settings") && SceneLoaded("LevelSelectLicenseTest"));
		Run("tap LevelSelect.GarageBtn");
		Assert.True(SceneLoaded("Garage"));
		Assert.True(RALVENIXGameConstants.GarageFromLevelSelect);
		Boot();
		ToLicenseMap();
		Run("tap LevelSelect.BackFunctionality");
		Assert.True(SceneLoaded("ChapterSelect"));
	}
}
