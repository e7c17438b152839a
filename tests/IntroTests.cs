/*
 * Checks what a boot and the title scene do: the launch counter, singletons kept across a scene
 * change, game-services sign-in, title music, the daily play streak with its analytics properties,
 * the Escape key's panel order and the exit ad. Offline tests call Boot(); online ones pass
 * ClosedPort as the server so GAME_ONLINE is 1. Streak tests write LastPlayDate and save
 * PlayerPrefs before booting again, so the next Player reads them from the same data folder.
 */
using System;
using System.Globalization;
using System.Linq;
using Prime31;
using Firebase.Analytics;
using UnityEngine;
using Xunit;

/// <summary>Boot and the title screen (Intro).</summary>
public class IntroTests : GameTest
{
	/// <summary>
	/// Only used as the server value for Boot; these tests need the online flag, not a reply.
	/// </summary>
	const string ClosedPort = "http://127.0.0.1:9";

	[Fact]
	public void BootCountsTheLaunchAndKeepsOneOfEachSingletonAcrossScenes()
	{
		// Boot returns what the player printed, which includes the detected aspect ratio line.
		Assert.Contains("Aspect Ratio: ASPECT_16_9", Boot());	// the stand-in's 16:9 screen
		var constants = GameConstants.constants;
		var audio = AudioManager.aud;
		Assert.Equal(1, PlayerPrefs.GetInt("sessioncount"));
		Run("tap Intro.TapToContinue");
		// The references taken before the scene change must be the same objects afterwards, and
		// FindObjectsOfType confirms a single copy of each.
		Assert.Same(constants, GameConstants.constants);
		Assert.Same(audio, AudioManager.aud);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<GameConstants>());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<AudioManager>());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<GalriTraUtils>());
		Assert.NotNull(GalriTraUtils.THIS);
		// Saving before the second Boot lets the new Player read sessioncount 1 and raise it to 2.
		PlayerPrefs.Save();
		Boot();
		Assert.Equal(2, PlayerPrefs.GetInt("sessioncount"));
	}

	[Fact]
	public void TitleStartSignsInOnlyOnlinePlaysMusicAndCountsTheStreak()
	{
		Boot();
		Assert.False(PlayGameServices.isSignedIn());
		Assert.True(RALVENIXGameConstants.HasBeenAskedToLogin);
		Assert.True(AudioManager.aud.music.isPlaying);
		Assert.Same(AudioManager.aud.titleMusic, AudioManager.aud.music.clip);
		Assert.Equal(1, PlayerPrefs.GetInt("Conseq_Days_Played"));
		Assert.Contains("property conseq_days_played=1", FirebaseAnalytics.Logged);
		Assert.Contains("property days_since_lastplay=0", FirebaseAnalytics.Logged);

		// Next launch, online, a day after the last play: signed in once, the streak goes on.
		PlayerPrefs.SetString("LastPlayDate", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
		string output = Boot(ClosedPort);
		Assert.True(PlayGameServices.isSignedIn());
		// Counts output lines with the sign-in message; exactly one means sign-in ran once on this
		// boot.
		Assert.Equal(1, output.Split('\n').Count(l => l.Contains("[GameServices] signed in")));
		// A last play one day back continues the streak, 1 to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("Conseq_Days_Played"));
	}

	[Fact]
	public void StreakStartsAgainAfterMoreThanADay()
	{
		Boot();
		// A three-day gap resets a streak of 5 to 1 and logs days_since_lastplay=3.
		PlayerPrefs.SetInt("Conseq_Days_Played", 5);
		PlayerPrefs.SetString("LastPlayDate", DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
		Boot();
		Assert.Equal(1, PlayerPrefs.GetInt("Conseq_Days_Played"));
		Assert.Contains("property days_since_lastplay=3", FirebaseAnalytics.Logged);
	}

	[Theory]
	[InlineData("TapToContinue")]
	[InlineData("CharacterSelectContinue")]
	public void ContinueOpensChapterSelect(string button)
	{
		Boot();
		Run("tap Intro." + button);
		Assert.True(SceneLoaded("ChapterSelect"));
		Assert.False(SceneLoaded("Intro"));
		Assert.Equal(GameStates.CHAPTER_SELECT, RALVENIXGameConstants.gameState);
	}

	[Fact]
	public void EscapeClosesTheExitPanelThenTheCharacterPanelElseOpensTheExitPrompt()
	{
		Boot();
		var intro = UnityEngine.Object.FindObjectOfType<Intro>();
		Run("key Escape");
		Assert.True(intro.exitGamePanel.activeSelf);
		Assert.True(RALVENIXGameConstants.isExitGamePopupActive);
		// The character panel is opened directly to test Escape's order: the exit panel closes
		// first, then the character panel, and only then does Escape open the exit prompt.
		intro.CharacterSelectPanel.SetActive(true);
		Run("key Escape");
		Assert.False(intro.exitGamePanel.activeSelf);
		Assert.True(intro.CharacterSelectPanel.activeSelf);
		Run("key Escape");
		Assert.False(intro.CharacterSelectPanel.activeSelf);
		Assert.False(intro.exitGamePanel.activeSelf);
		// Escape opens the prompt again; No closes it and Yes sets Game.Quit.
		Run("key Escape", "tap Intro.ExitGameNo");
		Assert.False(intro.exitGamePanel.activeSelf);
		Run("tap Intro.ExitGameYes");
		Assert.True(Game.Quit);
	}

	[Fact]
	public void ExitAdOpensTheStoreOnlineAndWarnsOffline()
	{
		Boot();
		Run("tap Intro.StaticExitAd");
		// Offline the exit ad opens no URL and raises the no-internet alert instead.
		Assert.Empty(Engine.OpenedUrls);
		Assert.Contains(EtceteraAndroid.Alerts, a => a.StartsWith("NO INTERNET CONNECTION."));
		Boot(ClosedPort);
		Run("tap Intro.StaticExitAd");
		Assert.Contains(Engine.OpenedUrls, u => u.StartsWith("https://play.google.com/store/apps/details?id="));
	}
}
