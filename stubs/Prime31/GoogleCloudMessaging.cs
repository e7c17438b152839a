// Stand-in for Prime31's Google Cloud Messaging plugin: register() succeeds at once with a generated registration id; no notification is ever pending.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class GoogleCloudMessaging
	{
		/// <summary>The id handed out by the last register() call.</summary>
		public static string RegistrationId;

		public static void checkForNotifications()
		{
			Engine.Output("[Push] checkForNotifications: none");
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
