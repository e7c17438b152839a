/*
 * Tests of the screens that follow a level: each test mostly runs EndLevel, which saves a coin
 * balance, starts a new run of the game on the same data and plays License level 1 to a win or a
 * loss, then taps the screen's buttons and checks the balance, saved prefs, loaded scenes and
 * popups. The server and online fields carry over between EndLevel calls inside one test, so a
 * test that starts a server, stops it or sets online changes every later run. Coin figures follow
 * from the level-one win paying 30 coins, which is added before any price is taken.
 */
using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The screens after a level: interim screen, game over and their popups and overlays.</summary>
public class EndScreensTests : GameTest, IDisposable
{
	/// <summary>
	/// Null unless a test starts one; EndLevel passes its BaseUrl, so a null field boots the run
	/// with no server address.
	/// </summary>
	GameServer server;
	/// <summary>
	/// Read by every later EndLevel call; once a test sets it, it stays true for that test's
	/// remaining runs.
	/// </summary>
	bool online;

	/// <summary>A new run of the game on the same data (against the test's server, else online without one when
	/// `online`), with the given coin balance, then License level 1 played to a win or a loss.</summary>
	void EndLevel(bool won, int balance)
	{
		// The prefs can only be written once a game exists, so the first call of a test boots one
		// first.
		if (Game == null) Boot();
		PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_COINBALANCE, balance);
		// Saved before the new run starts so that run reads this balance from the shared data.
		PlayerPrefs.Save();
		Boot(server?.BaseUrl, online);
		PlayLevelOne(won);
	}

	/// <summary>
	/// Unset balances read as 0.
	/// </summary>
	static int Balance { get { return PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_COINBALANCE); } }

	/// <summary>
	/// Returns null when no active object of T is found, which the feedback test relies on once the
	/// form is hidden.
	/// </summary>
	static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// <summary>
	/// Because the class lists IDisposable itself, this hiding method is the one the interface
	/// calls, so the server is stopped before the base clean-up.
	/// </summary>
	public new void Dispose()
	{
		server?.Stop();
		base.Dispose();
	}

	[Fact]
	public void InterimCountsTheGameAddsStarsAndShowsTheCharactersLine()
	{
		// Online at launch the player is signed in: the first game's achievement.
		online = true;
		EndLevel(true, 0);
		Assert.Equal(1, RALVENIXGameConstants.gamesCompleted);
		Assert.Contains(RALVENIXGameConstants.Ach_DrivingHero, PlayGameServices.Achievements);
		Assert.Equal(3, RALVENIXGameConstants.TotalStarCount);
		Assert.Equal(30, Balance);
		Assert.Equal(GameConstants.CrazyCharacterDialogue3[0], Find<InterimScreen>().characterInterimText.text);
		Assert.Equal(0, PNSManager.PNSActivated);

		// The 50th game: its achievement, and push is turned on after the fourth game.
		PlayerPrefs.SetInt("gamesCompleted", 49);
		// Saved at 49, so this run's win makes the count 50.
		EndLevel(true, 0);
		Assert.Equal(50, RALVENIXGameConstants.gamesCompleted);
		Assert.Contains(RALVENIXGameConstants.Ach_MostWanted, PlayGameServices.Achievements);
		// Three stars from each of the two wins.
		Assert.Equal(6, RALVENIXGameConstants.TotalStarCount);
		Assert.Equal(1, PNSManager.PNSActivated);
	}

	[Fact]
	public void AffordableChapterIsOfferedPaidAndOpened()
	{
		Boot();
		// Puts the star count at the free-drive threshold so this win brings up the chapter offer.
		RALVENIXGameConstants.TotalStarCount = RALVENIXGameConstants.FreeDriveUnlockStarCount;
		EndLevel(true, 6000);
		InterimScreen interim = Find<InterimScreen>();
		Assert.True(RALVENIXGameConstants.FreeDriveUnlockPopupShown);
		Assert.False(interim.carCamera.activeSelf);
		Assert.False(SceneLoaded("CarUnlocked"));

		Run("tap InterimScreen.UnlockChapter", "tap InterimScreen.ChapterUnlockedOpenChapter", "wait 0.2");
		// 6000 plus the win's 30 is 6030; opening the chapter takes 5000, leaving 1030.
		Assert.Equal(1030, Balance);
		Assert.Equal(1, RALVENIXGameConstants.IsFreeDriveModeUnlocked);
		Assert.True(SceneLoaded("LevelSelectFreeDrive"));
	}

	[Fact]
	public void InterimButtonsOpenTheirScreens()
	{
		// A balance of 0 keeps any car-unlocked popup away, so the interim screen's own buttons
		// are reachable.
		EndLevel(true, 0);
		Run("tap InterimScreen.OpenGarage true");
		Assert.False(SceneLoaded("Garage"));   // taps of the first 3 s are ignored
		Run("tap InterimScreen.OpenStore", "wait 0.2");
		Assert.True(SceneLoaded("Store"));
		Run("wait 3", "tap InterimScreen.OpenGarage true", "wait 0.2");
		Assert.True(SceneLoaded("Garage"));
		Assert.True(RALVENIXGameConstants.GarageFromInterimScreen);

		// The car-unlocked popup (CopCar's 1000 covered) holds the level's end panel.
		EndLevel(true, 1170);
		// 1170 plus the win's 30 is 1200.
		Assert.True(Find<LevelEnd>().winScreen.activeSelf);
		Run("tap InterimScreen.ShowEndScreen", "wait 0.2");
		Assert.Equal("GameOver", SceneManager.GetActiveScene().name);

		EndLevel(true, 0);
		Run("tap InterimScreen.OpenLevelSelect", "wait 0.2");
		Assert.Equal("LevelSelectFreeDrive", SceneManager.GetActiveScene().name);
		Assert.Equal("FreeDrive", RALVENIXGameConstants.GameMode);
	}

	[Fact]
	public void RetryTakesBackTheLevelsCoinsAndRestarts()
	{
		EndLevel(true, 500);
		// 500 plus the win's 30.
		Assert.Equal(530, Balance);
		Run("tap InterimScreen.Retry", "wait 0.3");
		// Retry takes back exactly the 30 the win paid before restarting.
		Assert.Equal(500, Balance);
		Assert.True(SceneLoaded("City") && SceneLoaded("Level_1_1"));

		// Free drive keeps its coins and reloads the other city.
		EndLevel(true, 500);
		// Switched after the win, so only the retry takes the free-drive path.
		RALVENIXGameConstants.GameMode = "FreeDrive";
		Run("tap InterimScreen.Retry", "wait 0.3");
		Assert.Equal(530, Balance);
		Assert.Equal(2, RALVENIXGameConstants.FreeDriveCurrentCityDay);
		Assert.True(SceneLoaded("City") && SceneLoaded("FreeDriveCity2"));
	}

	[Fact]
	public void RateUsShowsOnceADayAfterTheDaysWins()
	{
		// Booting first lets the prefs below be written before EndLevel starts the run that reads
		// them.
		Boot();
		// The game was last played yesterday, with three wins counted for day 1.
		PlayerPrefs.SetString("LastPlayDate", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
		PlayerPrefs.SetInt("RateUs_3_StarCountDay_1", 3);
		EndLevel(true, 0);
		Assert.True(Find<InterimScreen>().RateUsPanel.activeSelf);
		// Offline, the rate tap only raises the alert and opens no page.
		Run("tap InterimScreen.RateUsNow");
		Assert.Contains("NO INTERNET CONNECTION.: YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", EtceteraAndroid.Alerts);
		Assert.False(RALVENIXGameConstants.RateUsDone);
		Assert.Empty(Engine.OpenedUrls);

		EndLevel(true, 0);
		// A second win on the same day does not bring the panel back.
		Assert.False(Find<InterimScreen>().RateUsPanel.activeSelf);

		// Online the store page opens.
		online = true;
		// Clears the day's shown flag and moves the last play date back again so the panel can
		// show once more.
		RALVENIXGameConstants.RateUs_3_StarPopupShownDay_1 = false;
		PlayerPrefs.SetString("LastPlayDate", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
		EndLevel(true, 0);
		Run("tap InterimScreen.RateUsNow");
		Assert.Contains(RALVENIXGameConstants.RateUsLink, Engine.OpenedUrls);
		Assert.True(RALVENIXGameConstants.RateUsDone);
	}

	[Fact]
	public void GameOverShowsTheRateButtonOnlineAndThePurchaseButtonOffline()
	{
		EndLevel(false, 0);
		DynamicRateUs buttons = Find<DynamicRateUs>();
		Assert.True(buttons.puchaseButton.activeSelf);
		Assert.False(buttons.rateUsButton.activeSelf);
		// The offline run leaves the saved flag at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("dynamic_rateus"));

		online = true;
		// Stored as already on, for the online run that follows.
		PlayerPrefs.SetInt("dynamic_rateus", 1);
		EndLevel(false, 0);
		buttons = Find<DynamicRateUs>();
		Assert.True(buttons.rateUsButton.activeSelf);
		Assert.False(buttons.puchaseButton.activeSelf);
	}

	[Fact]
	public void FeedbackNeedsTextAndIsPostedOnline()
	{
		// Serves the files from the data folder next to the test binaries and records the requests
		// it gets.
		server = new GameServer(Path.Combine(AppContext.BaseDirectory, "data"));
		server.Start();
		EndLevel(true, 0);
		FeedbackScript form = Find<FeedbackScript>();
		Assert.Contains("button submitButton: disabled", Run("show"));
		// Text of spaces only keeps the button disabled.
		form.feedbackText.text = "   ";
		Assert.Contains("button submitButton: disabled", Run("show"));
		Run("tap InputField.set_text Great game");
		Assert.DoesNotContain("button submitButton: disabled", Run("show"));

		Run("tap FeedbackScript.feedback", "wait 0.5");
		Assert.False(form.gameObject.activeSelf);
		Assert.Contains("SUCCESS: YOUR FEEDBACK IS SUCCESSFULLY SUBMITTED.", EtceteraAndroid.Alerts);
		Assert.Contains(server.Requests, r => r.Method == "POST" && r.Path.StartsWith("/feedback/submit") && r.Body.Contains("Great"));

		// Offline the form stays and says so; "later" closes it.
		server.Stop();
		// With no server and online still false, the next run is offline.
		server = null;
		EndLevel(true, 0);
		Run("tap InputField.set_text Great game", "tap FeedbackScript.feedback");
		Assert.Contains("NO INTERNET CONNECTION.: YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", EtceteraAndroid.Alerts);
		Assert.True(Find<FeedbackScript>().gameObject.activeSelf);
		Run("tap FeedbackScript.HideFeedBackPanel");
		// Null because FindObjectOfType skips objects that are inactive or destroyed.
		Assert.Null(Find<FeedbackScript>());
	}

	[Fact]
	public void LossUpsellsTheChapterOnceThenTheBestAffordableCar()
	{
		// A loss with 6000 coins can pay for the chapter, so that offer comes before any car
		// offer.
		EndLevel(false, 6000);
		CarUpsell upsell = Find<CarUpsell>();
		Assert.True(upsell.chapterUpsellPopup.activeSelf);
		Assert.False(upsell.upsellPopup.activeSelf);
		Run("tap CarUpsell.BuyChapter");
		// 6000 less the chapter's 5000; a loss pays no level coins.
		Assert.Equal(1000, Balance);
		Assert.Equal(1, RALVENIXGameConstants.IsFreeDriveModeUnlocked);
		Assert.Equal("1000", Find<GameOver>().coinBalance.text);

		// With the chapter owned, the offer moves on to cars.
		EndLevel(false, 1000);
		upsell = Find<CarUpsell>();
		Assert.False(upsell.chapterUpsellPopup.activeSelf);
		Assert.True(upsell.upsellPopup.activeSelf);
		Assert.Equal("1000", upsell.carCoins.text);   // CopCar, the dearest car within reach (a real-money car never is)
		Run("tap CarUpsell.BuyLater", "tap CarUpsell.BuyCrazyVehicle");
		// 1000 less CopCar's 1000.
		Assert.Equal(0, Balance);
		Assert.True(P31Prefs.getBool("CarIsUnlock_CopCar"));
		Assert.True(upsell.purchasedPopup.activeSelf);

		// Nothing within reach: nothing is offered.
		EndLevel(false, 400);
		// 400 coins: no car or chapter is within reach.
		upsell = Find<CarUpsell>();
		Assert.False(upsell.upsellPopup.activeSelf || upsell.chapterUpsellPopup.activeSelf);
	}

	[Fact]
	public void DoubleCoinsVideoPaysTheLevelsCoinsAgain()
	{
		// The double-coins video needs the run to be online.
		online = true;
		EndLevel(true, 500);
		Run("tap InterimScreen.ShowEndScreen", "wait 0.2");
		Assert.Equal("30", Find<GameOver>().coinsEarned.text);
		Run("tap GameOver.DoubleCoins");
		// 530 after the win, plus the 30 paid again.
		Assert.Equal(560, Balance);
		Assert.Equal("60", Find<GameOver>().coinsEarned.text);
		Assert.False(Find<GameOver>().doubleCoinsButton.activeSelf);
		Assert.False(RALVENIXGameConstants.isDoubleCoin);
	}

	[Fact]
	public void CarUnlockedPopupShowsOncePerCarAndDrivesTheCar()
	{
		// 1200 after the win covers CopCar's 1000, so its popup scene loads.
		EndLevel(true, 1170);
		Assert.True(SceneLoaded("CarUnlocked"));
		Assert.Equal(3, RALVENIXGameConstants.CarUnlockPopUpNumber);   // CopCar, 1000 coins
		Assert.Equal("Unlock the car with 1000 coins.", Find<NewCarUnlocked>().NewCarCoinsText.text);
		// It cycles through the cars from the first and starts over after the 25th.
		Assert.DoesNotContain("Exception", Run(Enumerable.Repeat("tap NewCarUnlocked.ForceDisplayCar", 26).ToArray()));
		Run("tap NewCarUnlocked.OK", "wait 0.2");
		Assert.False(SceneLoaded("CarUnlocked"));
		Assert.True(RALVENIXGameConstants.CarUnlockBlip);
		Assert.True(Find<InterimScreen>().carCamera.activeSelf);

		// The same cars are not offered again.
		EndLevel(true, 1170);
		// CopCar was already offered, so 1200 coins bring no popup this time.
		Assert.False(SceneLoaded("CarUnlocked"));

		// 2070 plus 30 is 2100, enough for TowTruck's 2000.
		EndLevel(true, 2070);
		Assert.Equal(5, RALVENIXGameConstants.CarUnlockPopUpNumber);   // TowTruck, 2000 coins
		Run("tap NewCarUnlocked.DriveNow", "wait 0.3");
		// 2100 less TowTruck's 2000.
		Assert.Equal(100, Balance);
		Assert.True(P31Prefs.getBool("CarIsUnlock_TowTruck"));
		Assert.Equal("TowTruck", PlayerPrefs.GetString("CurrentCar"));
		// Driving the car starts the next License level with it.
		Assert.True(SceneLoaded("Level_1_2"));
	}

	[Fact]
	public void DailyRewardOpensPaysOnceADayAndClosesOnline()
	{
		// With no server the run is offline.
		EndLevel(true, 0);
		Assert.False(Find<InterimScreen>().dailyRewardButton.activeSelf);   // offline

		server = new GameServer(Path.Combine(AppContext.BaseDirectory, "data"));
		server.Start();
		EndLevel(true, 0);
		InterimScreen interim = Find<InterimScreen>();
		Assert.True(interim.dailyRewardButton.activeSelf);
		Assert.True(interim.dailyRewardBlip.activeSelf);   // today's reward is waiting
		bool refreshed = false;
		NiobiumStudios.DailyRewardsInterface.interimScreenCameraEvent.AddListener(() => refreshed = true);
		int before = Balance;
		// Claim is tapped twice, yet only one reward is paid.
		Run("tap InterimScreen.DailyRewardButton", "wait 0.2", "tap DailyRewardsInterface.OnClaimClick", "tap DailyRewardsInterface.OnClaimClick");
		Assert.Equal(before + 50, Balance);
		// The first claim moves the saved day to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("currentDay"));
		Assert.False(interim.dailyRewardBlip.activeSelf);
		Run("tap DailyRewardsInterface.OnCloseClick");
		// Closing fires the interim-screen event the listener above recorded.
		Assert.True(refreshed);
		Assert.False(Find<NiobiumStudios.DailyRewardsInterface>().canvas.gameObject.activeSelf);
		Run("tap InterimScreen.DailyRewardButton");
		Assert.True(Find<NiobiumStudios.DailyRewardsInterface>().canvas.gameObject.activeSelf);

		// Day 30 is the last.
		PlayerPrefs.SetInt("currentDay", 30);
		// Stored as the last day, so no reward button shows.
		EndLevel(true, 0);
		Assert.False(Find<InterimScreen>().dailyRewardButton.activeSelf);
	}

	[Fact]
	public void FreeStarsOfferAddsThreeStarsAndEscClosesItAlone()
	{
		Boot();
		StartLevel();
		// Watching the ad gives three stars during play.
		Run("tap UIManager.FreeStars", "tap EarnFreeStars.ShowAd");
		Assert.Equal(3, GameConstants.collectedStars);
		Assert.Equal("3", UIManager.ui.starsText.text);
		Run("tap EarnFreeStars.ShowThankYou 3");
		Assert.Equal("You have earned 3 stars!", Find<EarnFreeStars>().starsText.text);
		Run("tap EarnFreeStars.CloseThankYouPopUp");
		Assert.False(Find<EarnFreeStars>().congratsPopUp.activeSelf);
		// The first back key closes only the offer overlay; it neither opens the pause scene nor
		// leaves time stopped.
		Run("key Escape", "wait 0.5");
		Assert.False(SceneLoaded("Offers"));
		Assert.False(SceneLoaded("Pause"));
		Assert.Equal(1f, Time.timeScale);
		// With no overlay left, the back key pauses.
		Run("key Escape");
		Assert.True(SceneLoaded("Pause"));
	}

	[Fact]
	public void LevelEndPanelShowsTheResultAndLeadsHome()
	{
		// The car-unlocked popup holds it: its Home, and its back key, open the title with the garage.
		EndLevel(true, 1170);
		LevelEnd panel = Find<LevelEnd>();
		Assert.True(panel.winScreen.activeSelf);
		Assert.False(panel.loseScreen.activeSelf);
		// 1170 brings the car-unlocked popup that holds the panel.
		Assert.DoesNotContain("Exception", Run("tap NewCarUnlocked.Home", "wait 0.2"));
		Assert.True(SceneLoaded("Intro") && SceneLoaded("Garage"));

		// 2100 reaches TowTruck, so a new car popup shows for the back-key check.
		EndLevel(true, 2070);
		Assert.True(SceneLoaded("CarUnlocked"));
		Run("key Escape", "wait 0.2");
		Assert.True(SceneLoaded("Intro") && SceneLoaded("Garage"));
	}

	[Fact]
	public void GameOverBackKeyClosesTheFeedbackFormThenOpensTheMap()
	{
		// A loss opens the game-over scene with the feedback form showing.
		EndLevel(false, 0);
		Assert.True(GameOver._inst.FeedbackPanel.activeInHierarchy);
		// The first back key closes only the form and stays on the game-over scene.
		Run("key Escape", "wait 0.2");
		Assert.False(GameOver._inst.FeedbackPanel.activeInHierarchy);
		Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
		// The second back key leaves for the License map.
		Run("key Escape", "wait 0.2");
		Assert.Equal("LevelSelectLicenseTest", SceneManager.GetActiveScene().name);
	}
}
