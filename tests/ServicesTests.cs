/*
 * Checks what the game takes from the server at boot (remote config, level and vehicle data, promo
 * images), how ads, push registration, achievements and analytics behave, and which built-in
 * values stay when booted offline. BootOnline creates and starts one in-process GameServer per
 * test and reuses it, so later calls reboot the player against the same server and data folder. A
 * test that changes server data makes a copy with CopyData first and passes it to the first
 * BootOnline. Posts snapshots the server's recorded requests, and Dispose stops the server and
 * deletes the copy before the base cleanup removes the game's data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Firebase.Analytics;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Remote config and data, promo cache, ads, push, achievements and analytics: online against the
/// server stand-in (started in-process on 127.0.0.1) and offline.
/// </summary>
public class ServicesTests : GameTest, IDisposable
{
	GameServer server;
	string dataCopy;

	/// <summary>Boots online against a server serving the stand-in's data (or the given copy of it).</summary>
	string BootOnline(string dataDir = null)
	{
		// After the first call dataDir is ignored; the server keeps the folder it was built with,
		// so later edits to a copy are served on the next boot.
		if (server == null)
		{
			server = new GameServer(dataDir ?? Path.Combine(AppContext.BaseDirectory, "data"));
			server.Start();
		}
		return Boot(server.BaseUrl);
	}

	/// <summary>A private copy of the server data to change.</summary>
	string CopyData()
	{
		// A unique folder per call; only the latest path is kept for Dispose to delete.
		dataCopy = Path.Combine(Path.GetTempPath(), "serverdata-" + Guid.NewGuid().ToString("N"));
		string src = Path.Combine(AppContext.BaseDirectory, "data");
		foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
		{
			// GetRelativePath keeps the subfolders, such as crazytown and games, in the same
			// layout as the source.
			string to = Path.Combine(dataCopy, Path.GetRelativePath(src, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		return dataCopy;
	}

	List<GameServer.Request> Posts()
	{
		// The list is copied under a lock on it, so the test works on a snapshot instead of the
		// list the server adds to.
		lock (server.Requests)
			return server.Requests.ToList();
	}

	void OpenStore()
	{
		Run("tap Intro.TapToContinue", "tap ChapterSelect.OpenChapter License", "tap LevelSelect.OpenStore 0");
		Assert.True(SceneLoaded("Store"));
	}

	[Fact]
	public void RemoteConfigIsTakenOnlineAndCoinsGrantedOnce()
	{
		BootOnline();
		// Served values replace the built-ins; the offline test below shows 60 and 5 for the same
		// fields.
		Assert.Equal(45, RALVENIXGameConstants.InterstitialTimer);
		Assert.Equal(50, RALVENIXGameConstants.RewardVideo_Coins);
		Assert.Equal(3, RALVENIXGameConstants.Grace_plays);
		Assert.Equal("Please connect to the internet to keep playing.", RALVENIXGameConstants.Grace_plays_message);
		Assert.Equal("50", PlayerPrefsX.GetStringArray("DailyRewards")[0]);
		Assert.Equal("2250", PlayerPrefsX.GetStringArray("DailyRewardsAlternate")[29]);
		// the served DefaultCoins_balance, not the built-in default
		Assert.Equal(250, PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_COINBALANCE));

		// A second online boot leaves the balance at 250, so the served starting coins are granted
		// only once.
		BootOnline();
		Assert.Equal(250, PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_COINBALANCE));
	}

	[Fact]
	public void RemoteConfigOfflineKeepsBuiltInValuesAndGrantsNothing()
	{
		Boot();
		Assert.Equal(60, RALVENIXGameConstants.InterstitialTimer);
		Assert.Equal(5, RALVENIXGameConstants.Grace_plays);
		// Offline no coin balance or daily reward list is written at all.
		Assert.False(PlayerPrefs.HasKey(RALVENIXGameConstants.KEY_COINBALANCE));
		Assert.False(PlayerPrefs.HasKey("DailyRewards"));
	}

	[Fact]
	public void LevelAndVehicleDataDownloadReplacesBundledData()
	{
		BootOnline();
		Assert.True(RALVENIXGameConstants.isLevelDynamicDataLoaded);
		// The served dialogue replaces the bundled line.
		Assert.Equal("Server here: take me to the park.", GameConstants.CrazyCharacterDialogue1[0]);
		Assert.Equal(new[] { 12, 24, 36 }, RALVENIXGameConstants.SedanStarCoins);
		Assert.Equal(30, RALVENIXGameConstants.SedanAverageCoins);
	}

	[Fact]
	public void FailedDataDownloadFallsBackToBundledFile()
	{
		string data = CopyData();
		// Deleting the served level file makes that download fail; the game falls back to the
		// bundled dialogue and 90 car names, while vehicle coins still come from the server.
		File.Delete(Path.Combine(data, "crazytown", "CrazyTown_GameData.json"));
		BootOnline(data);
		Assert.Equal("Take me to the park, please.", GameConstants.CrazyCharacterDialogue1[0]);
		Assert.Equal(90, GameConstants.CrazyCarName.Length);
		Assert.Equal(new[] { 12, 24, 36 }, RALVENIXGameConstants.SedanStarCoins);

		Boot();
		// Offline the dynamic-data flag stays false and the built-in vehicle coins apply.
		Assert.False(RALVENIXGameConstants.isLevelDynamicDataLoaded);
		Assert.Equal(new[] { 10, 20, 30 }, RALVENIXGameConstants.SedanStarCoins);
	}

	[Fact]
	public void PromoImagesAreCachedOncePerChangedUrl()
	{
		string data = CopyData();
		BootOnline(data);
		// Six also-play slots and one in-game promo image are written into the game's data folder.
		for (int n = 1; n <= 6; n++)
			Assert.True(File.Exists(Path.Combine(DataPath, "alsoPlayImg_" + n + ".alsoplay")));
		Assert.True(File.Exists(Path.Combine(DataPath, "yoyoImg_1.yoyo")));
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.game1", PlayerPrefs.GetString("also_play_click_url_1"));
		Assert.Equal("http://s01.gameserver.example/promo/click?n=2", PlayerPrefs.GetString("yoyo_click_url1"));
		Assert.Equal(2, PlayerPrefs.GetInt("yoyoCount"));
		// the cached in-game promo is shown, the next one in turn
		Assert.DoesNotContain("Exception", Run("tap RALVENIXYoYocaching.showYoYo"));
		// Showing the in-game promo moves currentyoyocount to 1, the next one in turn.
		Assert.Equal(1, PlayerPrefs.GetInt("currentyoyocount"));
		Assert.NotNull(RALVENIXYoYocaching.yoyo.yoyoImage.texture);

		// Same URLs: nothing is fetched again; a changed URL is.
		string slot1 = Path.Combine(DataPath, "alsoPlayImg_1.alsoplay"), slot2 = Path.Combine(DataPath, "alsoPlayImg_2.alsoplay");
		// Both cached images are deleted, then only the second URL is changed in init.json, so the
		// next boot shows which slots are fetched again.
		File.Delete(slot1);
		File.Delete(slot2);
		string init = Path.Combine(data, "games", "init.json");
		File.WriteAllText(init, File.ReadAllText(init).Replace("alsoplay.png?n=2", "alsoplay.png?n=22"));
		// With no argument BootOnline reuses the server built on the copy, so the edited init.json
		// is served.
		BootOnline();
		Assert.False(File.Exists(slot1));
		Assert.True(File.Exists(slot2));
		Assert.Equal("http://s01.gameserver.example/promo/alsoplay.png?n=22", PlayerPrefs.GetString("also_play_image_url_2"));
	}

	[Fact]
	public void InterstitialShowsAfterTimerUnlessAdFreeWasBought()
	{
		// Offline no interstitial loads, past the built-in 60 s too.
		Boot();
		StartLevel();
		// Waiting 61 s passes the built-in 60 s timer, yet offline no interstitial loads.
		Run("wait 61", "key Escape", "tap Pause.Home", "tap Pause.Yes");
		Assert.True(SceneLoaded("ChapterSelect"));
		Assert.Empty(IronSource.Shown);

		// Online the timer counts FixedUpdate time from the start: 40 s are short of the served 45 s.
		BootOnline();
		StartLevel();
		// Time.time already counts StartLevel's waits, so waiting 40 - Time.time seconds
		// (truncated to int) brings the clock to about 40 s, short of 45.
		Run("wait " + (int)(40 - Time.time), "key Escape", "tap Pause.Home", "tap Pause.Yes");
		Assert.True(SceneLoaded("ChapterSelect"));
		Assert.Empty(IronSource.Shown);
		// the back key leads to the title screen, where the next level starts from
		Run("key Escape");
		StartLevel();
		Run("key Escape", "tap Pause.Home", "tap Pause.Yes");
		// The second level pushes the timer past 45 s, so going home shows one interstitial and
		// resets the timer below 1.
		Assert.Equal(new[] { "interstitial" }, IronSource.Shown);
		Assert.True(RALVENIXAdHelper.interstitialTimer < 1);

		Run("tap ChapterSelect.OpenChapter License", "tap LevelSelect.OpenStore 0");
		IAP.TestPurchasesSucceed = true;
		Run("tap Store.BuyNoAds");
		Assert.True(RALVENIXGameConstants.NoAdsPurchased);
		// the store, the map and chapter select closed by the back key
		Run("key Escape", "key Escape", "key Escape");
		StartLevel();
		// Past 45 s again, but the no-ads purchase keeps the count at one.
		Run("wait 46", "key Escape", "tap Pause.Home", "tap Pause.Yes");
		Assert.Single(IronSource.Shown);
	}

	[Fact]
	public void RewardedVideoPaysStoreCoinsOnlineAndAlertsOffline()
	{
		Boot();
		OpenStore();
		Run("tap Store.FreeCoins");
		// Offline the free-coins button raises exactly one alert, shows no video and pays nothing.
		Assert.Equal("NO INTERNET CONNECTION.: YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", EtceteraAndroid.Alerts.Single());
		Assert.Empty(IronSource.Shown);
		Assert.Equal(0, ScoreManager.GetCoinBalance());

		BootOnline();
		OpenStore();
		Run("tap Store.FreeCoins");
		Assert.Equal(new[] { "rewarded" }, IronSource.Shown);
		// The served 250 starting coins plus the served 50 video coins.
		Assert.Equal(250 + 50, ScoreManager.GetCoinBalance());
		Assert.False(RALVENIXGameConstants.isRewardFromStore);
	}

	[Fact]
	public void TitleScreenLoadedAgainKeepsOneAdHelper()
	{
		BootOnline();
		// Escape from chapter select loads the title scene again, twice here; a ten-second wait
		// then moving the timer by about 10, not 20, shows only one ad helper counts.
		Run("tap Intro.TapToContinue", "key Escape", "tap Intro.TapToContinue", "key Escape");
		float timer = RALVENIXAdHelper.interstitialTimer;
		Run("wait 10");
		Assert.InRange(RALVENIXAdHelper.interstitialTimer - timer, 9.9f, 10.1f);
		OpenStore();
		Assert.DoesNotContain("Exception", Run("tap Store.FreeCoins"));
		// One video watched and one reward paid after those reloads.
		Assert.Equal(1, RALVENIXGameConstants.VideosWatched);
		Assert.Equal(250 + 50, ScoreManager.GetCoinBalance());
	}

	[Fact]
	public void PushRegistersOnceWhenTurnedOnAndOpensOneLink()
	{
		BootOnline();
		// Booting makes no registration request while push is off.
		Assert.Empty(Posts());
		// Two notifications are queued before push is turned on; only the first one's link is
		// opened.
		GoogleCloudMessaging.Pending.Add(new Dictionary<string, object> { { "badge", 1 }, { "message", "a" }, { "open_url", "https://example.com/a" } });
		GoogleCloudMessaging.Pending.Add(new Dictionary<string, object> { { "badge", 2 }, { "message", "b" }, { "open_url", "https://example.com/b" } });
		Run("tap PNSManager.EnablePNSScript");
		Assert.Equal(1, PlayerPrefs.GetInt("PNSActivated"));
		GameServer.Request reg = Posts().Single();
		// The registration path carries the registration id and the app's id, version and
		// environment.
		Assert.StartsWith("/android_devices/add?registration_id=" + GoogleCloudMessaging.RegistrationId + "&app_id=76&app_version=1.0&apns_env=production", reg.Path);
		Assert.Equal(new[] { "https://example.com/a" }, Engine.OpenedUrls);

		// Turned on, it registers again at the next launch.
		BootOnline();
		// PNSActivated is saved, so the next online launch registers again: two requests in total.
		Assert.Equal(2, Posts().Count);
	}

	[Fact]
	public void AchievementsUnlockOnceOnlyWhenSignedIn()
	{
		BootOnline();
		Assert.True(PlayGameServices.isSignedIn());
		GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_DrivingHero);
		GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_DrivingHero);
		// Unlocking the same achievement twice records it once.
		Assert.Equal(new[] { RALVENIXGameConstants.Ach_DrivingHero }, PlayGameServices.Achievements);

		GameServicesHelper.SignOut();
		// Signed out, the unlock is neither recorded nor saved under its key.
		GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_MostWanted);
		Assert.Single(PlayGameServices.Achievements);
		Assert.False(PlayerPrefs.HasKey(RALVENIXGameConstants.Ach_MostWanted));
		GameServicesHelper.SignIn();
		Assert.True(PlayGameServices.isSignedIn());

		Boot();
		Assert.False(PlayGameServices.isSignedIn());
		// The offline boot leaves a sign-in alert; answering Retry and calling SignIn again gives
		// two no-connection alerts, still signed out.
		Run("alert Retry");
		GameServicesHelper.SignIn();
		Assert.Equal(2, EtceteraAndroid.Alerts.Count(a => a == "Google+ sign in: Unable to Connect to the Internet"));
		Assert.False(PlayGameServices.isSignedIn());
	}

	[Fact]
	public void AnalyticsBatchesParametersPerCategoryAndANewCategoryStartsTheNextBatch()
	{
		Boot();
		Assert.Contains("property conseq_days_played=1", FirebaseAnalytics.Logged);
		// Starting Level_1_2 alone logs no game_flow event; buying the crazy vehicle logs
		// install_day and one game_flow batch.
		Run("tap Intro.TapToContinue", "tap ChapterSelect.OpenChapter License", "tap LevelSelect.StartLevel Level_1_2");
		Assert.DoesNotContain(FirebaseAnalytics.Logged, l => l.StartsWith("event game_flow"));
		Run("tap LevelSelect.BuyCrazyVehicle");
		Assert.Contains("event install_day day_count=0", FirebaseAnalytics.Logged);
		string batch = FirebaseAnalytics.Logged.Single(l => l.StartsWith("event game_flow"));
		Assert.StartsWith("event game_flow chapter_name=pm ", batch);
		Assert.Contains(" level=2 ", batch);
		Assert.EndsWith(" car_state=unlocked", batch);
	}

	[Fact]
	public void CityBannerFollowsTheFlagUnlessAdFreeWasBought()
	{
		// the scenes' loads, through the pause menu and its restart (the HUD's first-play buttons print the line too)
		Boot();
		StartLevel();
		// Pause, restart, confirm, three seconds of loading and a touch to start driving.
		string[] restart = { "key Escape", "tap Pause.Restart", "tap Pause.RestartYes", "wait 3", "touch" };
		Assert.Contains("OnLevelWasLoaded sceneName City show banner", Run(restart));
		// With the banner flag turned off the same restart prints the hide line.
		RALVENIXGameConstants.IsInGameBannerOn = 0;
		Assert.Contains("OnLevelWasLoaded sceneName City hide banner", Run(restart));

		// Ad-free: the scene's banners are left alone.
		RALVENIXGameConstants.NoAdsPurchased = true;
		string run = Run(restart);
		// Max damage shows the level did start, so the missing banner line is not a failed
		// restart.
		Assert.Contains("Max damage", run);   // the level started
		Assert.DoesNotContain("OnLevelWasLoaded sceneName", run);
	}

	/// <summary>
	/// Hides the base Dispose; listing IDisposable again makes this the method xUnit calls, and it
	/// stops the server and removes the data copy before the base cleanup.
	/// </summary>
	public new void Dispose()
	{
		server?.Stop();
		if (dataCopy != null && Directory.Exists(dataCopy))
			Directory.Delete(dataCopy, true);
		base.Dispose();
	}
}
