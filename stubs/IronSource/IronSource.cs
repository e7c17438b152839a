// Stand-in for the ironSource ads SDK (IronSource.Agent, IronSourceEvents, IronSourceAdUnits, IronSourceError, IronSourcePlacement): after init a rewarded video is available (while online), after loadInterstitial an interstitial is ready (while online; offline the load fails), and showing one raises the SDK's own events at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IronSource
{
	static IronSource agent;
	/// <summary>Every ad shown, "interstitial" or "rewarded".</summary>
	public static readonly List<string> Shown = new List<string>();
	bool videoAvailable;
	bool interstitialReady;

	public static IronSource Agent
	{
		get
		{
			if (agent == null)
				agent = new IronSource();
			return agent;
		}
	}

	/// <summary>
	/// An empty body: the SDK keeps this id and sends it with its reward callbacks, but here it is
	/// dropped.
	/// </summary>
	public void setUserId(string userId) { }

	/// <summary>
	/// Prints a fixed success line, where the SDK checks each installed ad network adapter and logs
	/// what it finds.
	/// </summary>
	public void validateIntegration() { Engine.Output("[Ads] ironSource integration ok"); }

	/// <summary>
	/// An empty body, unlike the SDK, which uses this call to pause and resume its own ad activity
	/// with the app.
	/// </summary>
	public void onApplicationPause(bool pause) { }

	/// <summary>With no ad units given every unit starts, as the SDK does.</summary>
	public void init(string appKey, params string[] adUnits)
	{
		bool all = adUnits == null || adUnits.Length == 0;
		if ((all || Array.IndexOf(adUnits, IronSourceAdUnits.REWARDED_VIDEO) >= 0) && !videoAvailable)
		{
			videoAvailable = true;
			Engine.Output("[Ads] rewarded video available");
			if (IronSourceEvents.onRewardedVideoAvailabilityChangedEvent != null)
				IronSourceEvents.onRewardedVideoAvailabilityChangedEvent(true);
		}
	}

	public bool isRewardedVideoAvailable() { return videoAvailable && Engine.Online; }

	public void showRewardedVideo()
	{
		if (!isRewardedVideoAvailable())
		{
			Engine.Output("[Ads] no rewarded video to show");
			return;
		}
		Shown.Add("rewarded");
		Engine.Output("[Ads] rewarded video shown");
		if (IronSourceEvents.onRewardedVideoAdOpenedEvent != null)
			IronSourceEvents.onRewardedVideoAdOpenedEvent();
		if (IronSourceEvents.onRewardedVideoAdStartedEvent != null)
			IronSourceEvents.onRewardedVideoAdStartedEvent();
		if (IronSourceEvents.onRewardedVideoAdEndedEvent != null)
			IronSourceEvents.onRewardedVideoAdEndedEvent();
		if (IronSourceEvents.onRewardedVideoAdRewardedEvent != null)
			IronSourceEvents.onRewardedVideoAdRewardedEvent(new IronSourcePlacement());
		if (IronSourceEvents.onRewardedVideoAdClosedEvent != null)
			IronSourceEvents.onRewardedVideoAdClosedEvent();
	}

	public void loadInterstitial()
	{
		interstitialReady = Engine.Online;
		if (!interstitialReady)
		{
			if (IronSourceEvents.onInterstitialAdLoadFailedEvent != null)
				IronSourceEvents.onInterstitialAdLoadFailedEvent(new IronSourceError(520, "No Internet connection"));
			return;
		}
		Engine.Output("[Ads] interstitial ready");
		if (IronSourceEvents.onInterstitialAdReadyEvent != null)
			IronSourceEvents.onInterstitialAdReadyEvent();
	}

	public bool isInterstitialReady() { return interstitialReady && Engine.Online; }

	public void showInterstitial()
	{
		if (!interstitialReady)
		{
			if (IronSourceEvents.onInterstitialAdShowFailedEvent != null)
				IronSourceEvents.onInterstitialAdShowFailedEvent(new IronSourceError(509, "Show Fail - No ads to show"));
			return;
		}
		interstitialReady = false;
		Shown.Add("interstitial");
		Engine.Output("[Ads] interstitial shown");
		if (IronSourceEvents.onInterstitialAdOpenedEvent != null)
			IronSourceEvents.onInterstitialAdOpenedEvent();
		if (IronSourceEvents.onInterstitialAdShowSucceededEvent != null)
			IronSourceEvents.onInterstitialAdShowSucceededEvent();
		if (IronSourceEvents.onInterstitialAdClosedEvent != null)
			IronSourceEvents.onInterstitialAdClosedEvent();
	}
}

public static class IronSourceAdUnits
{
	public static string REWARDED_VIDEO { get { return "rewardedvideo"; } }
	public static string INTERSTITIAL { get { return "interstitial"; } }
}

public static class IronSourceEvents
{
	public static Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static Action onRewardedVideoAdOpenedEvent;
	public static Action onRewardedVideoAdStartedEvent;
	public static Action onRewardedVideoAdEndedEvent;
	public static Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static Action onRewardedVideoAdClosedEvent;
	public static Action onInterstitialAdReadyEvent;
	public static Action<IronSourceError> onInterstitialAdLoadFailedEvent;
	public static Action onInterstitialAdOpenedEvent;
	public static Action onInterstitialAdShowSucceededEvent;
	public static Action<IronSourceError> onInterstitialAdShowFailedEvent;
	public static Action onInterstitialAdClickedEvent;
	public static Action onInterstitialAdClosedEvent;
}

public class IronSourceError
{
	int code;
	string description;

	public IronSourceError(int errorCode, string errorDescription)
	{
		code = errorCode;
		description = errorDescription;
	}

	public int getCode() { return code; }

	public string getDescription() { return description; }

	public override string ToString() { return code + " : " + description; }
}

/// <summary>
/// An empty class, where the SDK's placement carries the placement name and the reward name and
/// amount (getPlacementName, getRewardName, getRewardAmount).
/// </summary>
public class IronSourcePlacement { }
