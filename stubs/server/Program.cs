// Stand-in for the game's web server: the console start of GameServer.
using System;
using System.IO;
using System.Threading;

static class Program
{
	/// <summary>Port from the first argument, else env GAME_SERVER_PORT, else 8085. Runs until Ctrl+C.</summary>
	static void Main (string[] args)
	{
		string portText = args.Length > 0 ? args [0] : Environment.GetEnvironmentVariable ("GAME_SERVER_PORT");
		int port;
		if (!int.TryParse (portText, out port))
			port = 8085;
		GameServer server = new GameServer (Path.Combine (AppContext.BaseDirectory, "data"));
		string url = server.Start (port);
		Console.WriteLine ("Game server on " + url + "/ (set GAME_SERVER=" + url + " to point the game at it)");
		ManualResetEvent done = new ManualResetEvent (false);
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set (); };
		done.WaitOne ();
		server.Stop ();
	}
}
