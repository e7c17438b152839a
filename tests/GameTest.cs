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

	/// <summary>Starts the game at Intro; online only against the given server.</summary>
	protected string Boot(string server = null)
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", server);
		Environment.SetEnvironmentVariable("GAME_ONLINE", server == null ? "0" : "1");
		Game = new Player(DataPath);
		return Game.Boot();
	}

	/// <summary>Runs player commands and returns all they printed.</summary>
	protected string Run(params string[] commands)
	{
		return string.Concat(commands.Select(c => Game.Exec(c)));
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
