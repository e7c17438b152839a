using UnityEngine;
using UnityEngine.UI;
using Prime31;

/// <summary>
/// The end screen after a win (from the interim screen) or a loss. It shows the coins the level
/// paid and the balance, offers a rewarded video that pays those coins once more, and leads back
/// to the level or the map (the back key goes to LevelSelectLicenseTest).
/// </summary>
public class GameOver : MonoBehaviour
{
	public static GameOver _inst;
	public Text coinBalance, coinsEarned;
	public GameObject gameOverCanvas, FeedbackPanel, doubleCoinsButton;

	void Awake()
	{
		_inst = this;
	}

	void Start()
	{
		int earned = RALVENIXGameConstants.Level_win_lose ? LevelCoins() : 0;
		coinsEarned.text = earned.ToString();
		coinBalance.text = ScoreManager.GetCoinBalance().ToString();
		doubleCoinsButton.SetActive(earned > 0);
	}

	void OnDestroy()
	{
		// A double-coins video that never paid must not turn a later video into this payout.
		RALVENIXGameConstants.isDoubleCoin = false;
	}

	int LevelCoins()
	{
		return RALVENIXGameConstants.bonusCoinsEarned + RALVENIXGameConstants.rewardedCoinsEarned;
	}

	/// <summary>The double-coins button: RALVENIXAdHelper pays through RewardDoubleCoins when the video rewards.</summary>
	public void DoubleCoins()
	{
		RALVENIXGameConstants.isDoubleCoin = true;
		RALVENIXAdHelper.ShowRewardedVideo();
	}

	public void RewardDoubleCoins()
	{
		int earned = LevelCoins();
		P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + earned);
		coinsEarned.text = (earned * 2).ToString();
		coinBalance.text = ScoreManager.GetCoinBalance().ToString();
		doubleCoinsButton.SetActive(false);
	}

	public void Retry()
	{
		RALVENIXAdHelper.CheckForInterstitial();
		if (RALVENIXGameConstants.GameMode == "FreeDrive")
		{
			Home();
		}
		else
		{
			LevelDataManager.instance.RestartLevel(RALVENIXGameConstants.startLevelNo);
		}
	}

	/// <summary>Back to the map of the current chapter.</summary>
	public void Home()
	{
		InterimScreen.OpenChapter(RALVENIXGameConstants.GameMode);
	}
}
