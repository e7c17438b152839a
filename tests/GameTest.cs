using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through the player, as `dotnet run --project player` does, in a fresh data folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
	protected Player Game;

	/// <summary>Starts the game at Intro; online against the given server, or with a network and no server.</summary>
	protected string Boot(string server = null, bool online = false)
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", server);
		Environment.SetEnvironmentVariable("GAME_ONLINE", server != null || online ? "1" : "0");
		Game = new Player(DataPath);
		return Game.Boot();
	}

	/// <summary>Runs player commands and returns all they printed.</summary>
	protected string Run(params string[] commands)
	{
		return string.Concat(commands.Select(c => Game.Exec(c)));
	}

	/// <summary>
	/// From the title screen (or the open License map), starts a level as a player does: the chapter's tile (License, or Academy and FreeDrive
	/// through their lock), the map's level ("Day" in free drive), the level's popup and the tutorial when they show,
	/// then the intro pages and control panel when they show, and the first touch. Returns what it printed.
	/// </summary>
	protected string StartLevel(string chapter = "License", int level = 1)
	{
		string output = chapter == "License" && SceneLoaded("LevelSelectLicenseTest") ? "" : Run("tap Intro.TapToContinue",
			chapter == "License" ? "tap ChapterSelect.OpenChapter License" : "tap ChapterUnlock.OpenChapter " + chapter);
		output += Run("tap LevelSelect.StartLevel " + (chapter == "FreeDrive" ? "Day" : "Level_1_" + level));
		if (chapter == "License") output += Run("tap LevelSelect.BeginCrazyTownLevel");
		if (SceneLoaded("CrazyTutorial")) output += Run("tap CrazyTutorial.StartGame");
		output += Run("wait 3");
		if (Shown<InGameIntro>()) output += Run("tap InGameIntro.Continue", "tap InGameIntro.Continue");
		output += Run("tap InGameHUD.StartGame");
		if (Shown<ControlSelect>()) output += Run("tap ControlSelect.OnContinue", "tap InGameHUD.ContinuePressedSelectControlScreen");
		return output + Run("touch");
	}

	/// <summary>
	/// From the title screen, plays License level 1 (StartLevel) and wins it by parking or loses it to a pedestrian,
	/// up to the screen that follows (InterimScreen or GameOver). Returns what it printed.
	/// </summary>
	protected string PlayLevelOne(bool win)
	{
		string output = StartLevel() + (win ? ParkAtTheEnd() : Run("trigger enter Pedestrian", "collide Pedestrian", "wait 1", "collide Pedestrian"));
		for (int i = 0; i < 100 && !SceneLoaded(win ? "InterimScreen" : "GameOver"); i++) output += Run("wait 0.1");
		return output + Run("wait 0.2");
	}

	/// <summary>In a level of the scene table's Level_1_* kind: passes the checkpoint, stops, and enters the four zones of the parking spot.</summary>
	protected string ParkAtTheEnd()
	{
		return Run("tap UIManager.Accelerator 1", "wait 0.5", "trigger enter Spot1Zone", "tap UIManager.Accelerator 0", "tap UIManager.Brake 1", "wait 1", "trigger enter Spot2Zone1", "trigger enter Spot2Zone2",
			"trigger enter Spot2Zone3", "trigger enter Spot2Zone4", "wait 0.5");
	}

	static bool Shown<T>() where T : Behaviour
	{
		T c = UnityEngine.Object.FindObjectOfType<T>();
		return c != null && c.isActiveAndEnabled;
	}

	protected static bool SceneLoaded(string name)
	{
		for (int i = 0; i < UnityEngine.SceneManagement.SceneManager.sceneCount; i++)
			if (UnityEngine.SceneManagement.SceneManager.GetSceneAt(i).name == name)
				return true;
		return false;
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		Environment.SetEnvironmentVariable("GAME_ONLINE", null);
		if (Directory.Exists(DataPath))
			Directory.Delete(DataPath, true);
	}
}
