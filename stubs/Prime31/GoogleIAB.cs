// Stand-in for Prime31's Google In-App Billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase): init reports billing as supported at once.
using System;
using UnityEngine;

namespace Prime31
{
	public static class GoogleIAB
	{
		public static void init(string publicKey)
		{
			Engine.Output("[Billing] init");
			if (GoogleIABManager.billingSupportedEvent != null)
				GoogleIABManager.billingSupportedEvent();
		}
	}

	public static class GoogleIABManager
	{
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent;
	}

	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased }

		public string productId;
		public GooglePurchaseState purchaseState;
	}
}
