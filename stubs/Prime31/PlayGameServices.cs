// Stand-in for Prime31's Play Game Services plugin (PlayGameServices, GPGManager): sign-in succeeds at once; achievements and screens are printed and recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		/// <summary>Ids of the achievements unlocked.</summary>
		public static readonly List<string> Achievements = new List<string>();
		static bool signedIn;

		public static bool isSignedIn() { return signedIn; }

		/// <summary>
		/// Sign-in succeeds at once as "player" and never fails, unlike Play Game Services, which
		/// signs in asynchronously and can fail.
		/// </summary>
		public static void authenticate()
		{
			signedIn = true;
			Engine.Output("[GameServices] signed in");
			if (GPGManager.authenticationSucceededEvent != null)
				GPGManager.authenticationSucceededEvent("player");
		}

		public static void signOut()
		{
			signedIn = false;
			Engine.Output("[GameServices] signed out");
		}

		public static void showAchievements() { Engine.Output("[GameServices] achievements shown"); }

		public static void showLeaderboard(string leaderboardId) { Engine.Output("[GameServices] leaderboard " + leaderboardId + " shown"); }

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification = true)
		{
			Achievements.Add(achievementId);
			Engine.Output("[GameServices] achievement " + achievementId);
		}
	}

	public static class GPGManager
	{
		public static Action<string> authenticationSucceededEvent;
		public static Action<string> authenticationFailedEvent;
	}
}
