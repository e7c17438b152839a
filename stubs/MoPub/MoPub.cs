// Stand-in for the MoPub ads SDK (MoPub, MoPubManager): a requested interstitial is loaded at once and showing it raises shown and dismissed; banners are never created.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MoPub
{
	static readonly List<string> loaded = new List<string>();
	/// <summary>Ad unit ids of the interstitials shown.</summary>
	public static readonly List<string> Shown = new List<string>();

	public static void requestInterstitialAd(string adUnitId, string keywords = "")
	{
		if (!loaded.Contains(adUnitId))
			loaded.Add(adUnitId);
		Engine.Output("[Ads] MoPub interstitial loaded " + adUnitId);
		if (MoPubManager.onInterstitialLoadedEvent != null)
			MoPubManager.onInterstitialLoadedEvent(adUnitId);
	}

	public static void showInterstitialAd(string adUnitId)
	{
		if (!loaded.Remove(adUnitId))
		{
			if (MoPubManager.onInterstitialFailedEvent != null)
				MoPubManager.onInterstitialFailedEvent("no ad loaded for " + adUnitId);
			return;
		}
		Shown.Add(adUnitId);
		Engine.Output("[Ads] MoPub interstitial shown " + adUnitId);
		if (MoPubManager.onInterstitialShownEvent != null)
			MoPubManager.onInterstitialShownEvent(adUnitId);
		if (MoPubManager.onInterstitialDismissedEvent != null)
			MoPubManager.onInterstitialDismissedEvent(adUnitId);
	}
}

public static class MoPubManager
{
	public class RewardedVideoData
	{
		public string adUnitId;
		public string label;
		public float amount;

		public override string ToString() { return adUnitId + " " + label + " " + amount; }
	}

	public static Action<float> onAdLoadedEvent;
	public static Action<string> onAdFailedEvent;
	public static Action<string> onAdClickedEvent;
	public static Action<string> onAdExpandedEvent;
	public static Action<string> onAdCollapsedEvent;
	public static Action<string> onInterstitialLoadedEvent;
	public static Action<string> onInterstitialFailedEvent;
	public static Action<string> onInterstitialShownEvent;
	public static Action<string> onInterstitialClickedEvent;
	public static Action<string> onInterstitialDismissedEvent;
	public static Action<string> onInterstitialExpiredEvent;
}
