// Stand-in for Prime31's Etcetera plugin (EtceteraAndroid, EtceteraAndroidManager): native alerts and the review prompt are printed and recorded; the chosen button's title comes back through alertButtonClickedEvent at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		/// <summary>Every alert shown, as "title: message".</summary>
		public static readonly List<string> Alerts = new List<string>();
		/// <summary>Title of the button the next alert answers with (the player may set it); null or no match picks the positive button. Used once.</summary>
		public static string NextAlertButton;
		public static int ReviewRequests;

		public static void showAlert(string title, string message, string positiveButton)
		{
			showAlert(title, message, positiveButton, null);
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			Alerts.Add(title + ": " + message);
			Engine.Output("[Alert] " + title + ": " + message + " [" + positiveButton + (negativeButton != null ? "|" + negativeButton : "") + "]");
			string clicked = positiveButton;
			if (negativeButton != null && string.Equals(NextAlertButton, negativeButton, StringComparison.OrdinalIgnoreCase))
				clicked = negativeButton;
			NextAlertButton = null;
			Engine.Output("[Alert] button: " + clicked);
			if (EtceteraAndroidManager.alertButtonClickedEvent != null)
				EtceteraAndroidManager.alertButtonClickedEvent(clicked);
		}

		public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
		{
			ReviewRequests++;
			Engine.Output("[Review] " + title + ": " + message);
		}
	}

	public static class EtceteraAndroidManager
	{
		public static Action<string> alertButtonClickedEvent;
	}
}
