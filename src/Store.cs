using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

/// <summary>
/// The store, loaded additively over the screen that opened it: coin packs 1-5 and no-ads through
/// in-app billing, and free coins for a rewarded video (RALVENIXAdHelper pays RewardVideo_Coins).
/// </summary>
public class Store : MonoBehaviour
{
	/// <summary>The panel to open on; 0 is the coin packs (the not-enough-coins popups).</summary>
	public static int storePanelActiveNum;
	public GameObject[] panels;
	public Text coinBalance;
	public Text[] coinPackPrices;
	public Text noAdsPrice;

	void Awake()
	{
		RALVENIXGameConstants.isStoreLoaded = true;
	}

	void Start()
	{
		for (int i = 0; i < panels.Length; i++)
			panels[i].SetActive(i == storePanelActiveNum);
		string[] prices = { RALVENIXGameConstants.Coin_Pack_1_IAP, RALVENIXGameConstants.Coin_Pack_2_IAP, RALVENIXGameConstants.Coin_Pack_3_IAP, RALVENIXGameConstants.Coin_Pack_4_IAP, RALVENIXGameConstants.Coin_Pack_5_IAP };
		for (int i = 0; i < coinPackPrices.Length && i < prices.Length; i++)
			coinPackPrices[i].text = prices[i];
		noAdsPrice.text = RALVENIXGameConstants.No_Ads_IAP;
	}

	void Update()
	{
		// Also shows the video reward, which is paid outside this class.
		coinBalance.text = ScoreManager.GetCoinBalance().ToString();
	}

	void OnDestroy()
	{
		RALVENIXGameConstants.isStoreLoaded = false;
		RALVENIXGameConstants.isRewardFromStore = false;
	}

	bool Online()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			return false;
		}
		return true;
	}

	/// <summary>pack 1..5: com.ralnovan.ctd.coinpackN pays RALVENIXGameConstants.CoinPack_N coins.</summary>
	public void BuyCoinPack(int pack)
	{
		if (pack < 1 || pack > 5 || !Online())
			return;
		int[] coins = { RALVENIXGameConstants.CoinPack_1, RALVENIXGameConstants.CoinPack_2, RALVENIXGameConstants.CoinPack_3, RALVENIXGameConstants.CoinPack_4, RALVENIXGameConstants.CoinPack_5 };
		IAP.purchaseConsumableProduct("com.ralnovan.ctd.coinpack" + pack, (didSucceed, error) =>
		{
			if (!didSucceed)
			{
				Debug.Log("Purchase Error: " + error);
				return;
			}
			P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + coins[pack - 1]);
			PlayerPrefs.Save();
			GAHelper.LogEvent("iap", "iap_name", "coinpack" + pack);
		});
	}

	public void BuyNoAds()
	{
		if (!Online())
			return;
		IAP.purchaseNonconsumableProduct("com.ralnovan.ctd.noads", (didSucceed, error) =>
		{
			if (!didSucceed)
			{
				Debug.Log("Purchase Error: " + error);
				return;
			}
			RALVENIXGameConstants.NoAdsPurchased = true;
			GAHelper.LogEvent("iap", "iap_name", "noads");
		});
	}

	public void FreeCoins()
	{
		RALVENIXGameConstants.isRewardFromStore = true;
		RALVENIXAdHelper.ShowRewardedVideo();
	}

	public void Close()
	{
		SceneManager.UnloadSceneAsync("Store");
	}
}
