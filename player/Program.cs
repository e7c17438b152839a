// Starts the game the way the Unity player would: boots "Intro", then reads commands from standard input,
// one a line, and prints what happens. Commands:
//   tap [Object/]Script.Method [arg]   call a public method on the live instance of a script (a UI button), or the one on Object
//   key KeyCode               press a key (e.g. key Escape)
//   touch [X Y]               one touch / mouse click
//   tilt X                    set Input.acceleration.x
//   wait SECONDS              run the game for that many simulated seconds
//   trigger enter|stay|exit NAME   the player's car enters/stays in/leaves the trigger of object NAME
//   collide NAME              the player's car hits object NAME
//   alert BUTTON              the button the next alert answers with
//   show                      loaded scenes (active marked), the visible texts and the shown buttons that are disabled
//   prefs KEY                 a stored PlayerPrefs value
//   quit                      leave (also at end of input or when the game quits)
// Lines starting with # are comments. Settings come from the environment (GAME_DATA_PATH, GAME_SERVER, GAME_ONLINE).
// Every command but wait/show/prefs/quit runs 10 frames after it.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		var player = new Player { Echo = true };
		player.Boot();
		string line;
		while (!player.Quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#")) Console.WriteLine("> " + line.Trim());
			player.Exec(line);
		}
		UnityEngine.PlayerPrefs.Save();
	}
}
