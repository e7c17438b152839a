// Stand-in for Prime31's Google Cloud Messaging plugin: register() succeeds at once with a generated registration id; checkForNotifications hands over the notifications waiting in Pending.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class GoogleCloudMessaging
	{
		/// <summary>The id handed out by the last register() call.</summary>
		public static string RegistrationId;

		/// <summary>Notifications received while the game was not running ({badge, message, open_url}); tests may add some.</summary>
		public static readonly List<Dictionary<string, object>> Pending = new List<Dictionary<string, object>>();

		public static void checkForNotifications()
		{
			Engine.Output("[Push] checkForNotifications: " + Pending.Count);
			Dictionary<string, object>[] waiting = Pending.ToArray();
			Pending.Clear();
			foreach (Dictionary<string, object> n in waiting)
				if (GoogleCloudMessagingManager.notificationReceivedEvent != null)
					GoogleCloudMessagingManager.notificationReceivedEvent(n);
		}

		public static void register(string gcmSenderId)
		{
			RegistrationId = "gcm-" + Guid.NewGuid().ToString("N");
			Engine.Output("[Push] register " + gcmSenderId + " -> " + RegistrationId);
			if (GoogleCloudMessagingManager.registrationSucceededEvent != null)
				GoogleCloudMessagingManager.registrationSucceededEvent(RegistrationId);
		}
	}

	public static class GoogleCloudMessagingManager
	{
		public static Action<string> registrationSucceededEvent;
		public static Action<string> registrationFailedEvent;
		public static Action<Dictionary<string, object>> notificationReceivedEvent;
	}
}
