/*
 * Holds static per-run level state and fixed settings that any script can read or change. Only
 * shouldAttemptLogin is persisted, as 1 or 0 in PlayerPrefs, without a Save call.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
	public const string gameVersion = "1.5";
	public const string pnsID = "76";
	public const string pnsEnvironment = "production";
	public static bool isURLOpened = false;
	public static bool isBadgeClicked = false;
	public static int InterstitFreq = 0;
	public static string requestURL = "http://s01.gameserver.example/games/init?game_id=hop_android_combined";

	public static bool levelWon = false;
	public static int level = 1;
	public static bool canPark = true;
	public static int currentLevel;
	public static int score;
	public static int checkpoints;
	public static int mode;
	public static string reasonToLose;
	public static string currentScreen;
	public static bool shouldAttemptLogin { 
		get { return PlayerPrefs.GetInt("shouldAttemptLogin", 0) == 1; } 
		set { PlayerPrefs.SetInt("shouldAttemptLogin", value ? 1 : 0); }
	}

	void Awake ()
	{
	}

	/// <summary>
	/// Resets only levelWon and canPark, both to false. canPark starts as true but stays false
	/// after a clear until it is set again.
	/// </summary>
	public static void ClearLevelData ()
	{
		levelWon = false;
		canPark = false;
	}

	public static void LoadLevelData ()
	{
	}
}
