using UnityEngine;

/// <summary>
/// Thin wrapper over ironSource used by RALVENIXAdHelper: tells whether an interstitial or a
/// rewarded video is ready and shows them. It keeps an interstitial loaded: one is requested at
/// start and after each close, and a failed load is retried after a delay. Rewards and the
/// closing of ads are handled by RALVENIXAdHelper's IronSourceEvents listeners.
/// </summary>
public class GalriTraUtils : MonoBehaviour
{
	public static GalriTraUtils THIS;

	const float RetryLoadDelay = 30f;

	public bool isFullLoaded {
		get { return IronSource.Agent.isInterstitialReady(); }
	}

	public bool isVideoLoaded {
		get { return IronSource.Agent.isRewardedVideoAvailable(); }
	}

	void Awake()
	{
		// AudioManager adds this to a new object and then instantiates a copy of that object,
		// so any instance after the first removes itself.
		if (THIS != null && THIS != this)
		{
			Destroy(gameObject);
			return;
		}
		THIS = this;
		DontDestroyOnLoad(gameObject);
		IronSourceEvents.onInterstitialAdClosedEvent += LoadInterstitial;
		IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialLoadFailed;
	}

	void Start()
	{
		LoadInterstitial();
	}

	void OnDestroy()
	{
		if (THIS != this)
			return;
		IronSourceEvents.onInterstitialAdClosedEvent -= LoadInterstitial;
		IronSourceEvents.onInterstitialAdLoadFailedEvent -= InterstitialLoadFailed;
		THIS = null;
	}

	void LoadInterstitial()
	{
		IronSource.Agent.loadInterstitial();
	}

	void InterstitialLoadFailed(IronSourceError error)
	{
		CancelInvoke("LoadInterstitial");
		Invoke("LoadInterstitial", RetryLoadDelay);
	}

	public void ShowAdsInterstitial()
	{
		if (IronSource.Agent.isInterstitialReady())
			IronSource.Agent.showInterstitial();
		else
			LoadInterstitial();
	}

	public void CallShowVideoReward()
	{
		if (IronSource.Agent.isRewardedVideoAvailable())
			IronSource.Agent.showRewardedVideo();
	}
}
