// Stand-in for the MoPub ads SDK's MoPubManager: the events the game subscribes to; nothing raises them (the game shows no MoPub ad).
using System;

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
