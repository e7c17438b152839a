/*
 * Downloads a JSON configuration at startup and copies its values over the defaults held in
 * RALVENIXGameConstants and PlayerPrefs. Start launches LoadDynamicData, which waits for Unity's
 * cache, skips the request when there is no network, and otherwise parses the reply with MiniJSON
 * into Hashtables. Values under result feed timers, coin prices, data URLs, revive costs and daily
 * reward lists. Awake keeps the first instance across scene loads and destroys later copies.
 * Anything that reads these fields before the download finishes sees the built-in values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class RALVENIXDynamic : MonoBehaviour
{
	static RALVENIXDynamic instance;

	void Awake()
	{
		// Comparing against this means a repeated Awake on the kept instance leaves it alone.
		if (instance == null)
		{
			DontDestroyOnLoad(this.gameObject);
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(this.gameObject);
		}
	}
	// Use this for initialization
	void Start()
	{
		StartCoroutine(LoadDynamicData());
	}

	IEnumerator LoadDynamicData()
	{
		// Waits one frame at a time until Caching reports ready before sending the request.
		while (!Caching.ready)
			yield return null;

		// With no reachable network nothing is fetched or logged, and every constant keeps its
		// built-in default.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			// Yielding on the WWW object suspends the coroutine until the download finishes or
			// fails.
			WWW www = new WWW(RALVENIXGameConstants.dynamicDataLink);
			yield return www;

			if (www.error == null)
			{
				// A reply that is not a JSON object, or has no result object, leaves jsonData or
				// result null and skips every update without logging.
				Hashtable jsonData = MiniJSON.jsonDecode(www.text) as Hashtable;
				Hashtable result = jsonData != null ? jsonData["result"] as Hashtable : null;

				if (result != null)
				{
					// InterstitialTimer
					if (result["interstitial_timer"] != null)
					{
						int temp_InterstitialTimer = RALVENIXGameConstants.InterstitialTimer;
						// Each integer follows this pattern: the temp starts at the current value,
						// TryParse fills it, and the constant is written only on success. A value
						// such as "abc" keeps the default, while " 45 " becomes 45 after Trim.
						if (int.TryParse(result["interstitial_timer"].ToString().Trim(), out temp_InterstitialTimer))
						{
							RALVENIXGameConstants.InterstitialTimer = temp_InterstitialTimer;
						}
					}

					// Extras Available
					Hashtable extras = result["extras"] as Hashtable;
					// Within extras, order matters where the default coin balance is settled
					// before the one-time grant below uses it.
					if (extras != null)
					{
						// Coin Pack Prizes
						int temp_CoinPack_1 = RALVENIXGameConstants.CoinPack_1;
						if (int.TryParse(extras["coin_pack_1"].ToString().Trim(), out temp_CoinPack_1))
						{
							RALVENIXGameConstants.CoinPack_1 = temp_CoinPack_1;
						}

						int temp_CoinPack_2 = RALVENIXGameConstants.CoinPack_2;
						if (int.TryParse(extras["coin_pack_2"].ToString().Trim(), out temp_CoinPack_2))
						{
							RALVENIXGameConstants.CoinPack_2 = temp_CoinPack_2;
						}

						int temp_CoinPack_3 = RALVENIXGameConstants.CoinPack_3;
						if (int.TryParse(extras["coin_pack_3"].ToString().Trim(), out temp_CoinPack_3))
						{
							RALVENIXGameConstants.CoinPack_3 = temp_CoinPack_3;
						}

						int temp_CoinPack_4 = RALVENIXGameConstants.CoinPack_4;
						if (int.TryParse(extras["coin_pack_4"].ToString().Trim(), out temp_CoinPack_4))
						{
							RALVENIXGameConstants.CoinPack_4 = temp_CoinPack_4;
						}

						int temp_CoinPack_5 = RALVENIXGameConstants.CoinPack_5;
						if (int.TryParse(extras["coin_pack_5"].ToString().Trim(), out temp_CoinPack_5))
						{
							RALVENIXGameConstants.CoinPack_5 = temp_CoinPack_5;
						}

						// GAME DATA URLS
						string temp_gameDataURL = RALVENIXGameConstants.gameDataURL;
						// The temp's starting value is overwritten at once. The URL is replaced
						// only when the server string is non-empty, so an empty entry keeps the
						// built-in URL.
						temp_gameDataURL = extras["crazy_gamedata"].ToString();

						if (string.IsNullOrEmpty(temp_gameDataURL) == false)
						{
							RALVENIXGameConstants.gameDataURL = temp_gameDataURL;
						}

						string temp_vehicleDataURL = RALVENIXGameConstants.vehicleDataURL;
						temp_vehicleDataURL = extras["crazy_vehicledata"].ToString();

						if (string.IsNullOrEmpty(temp_vehicleDataURL) == false)
						{
							RALVENIXGameConstants.vehicleDataURL = temp_vehicleDataURL;
						}

						// These log the server strings, which may be empty even though the
						// built-in URL was kept.
						Debug.Log("DATA URLs: " + temp_gameDataURL);
						Debug.Log("DATA URLs: " + temp_vehicleDataURL);


						int temp_SedanCoins = RALVENIXGameConstants.SedanCoins;
						if (int.TryParse(extras["sedan_coins"].ToString().Trim(), out temp_SedanCoins))
						{
							RALVENIXGameConstants.SedanCoins = temp_SedanCoins;
						}

						int temp_TaxiCoins = RALVENIXGameConstants.TaxiCoins;
						if (int.TryParse(extras["taxi_coins"].ToString().Trim(), out temp_TaxiCoins))
						{
							RALVENIXGameConstants.TaxiCoins = temp_TaxiCoins;
						}

						int temp_CopCarCoins = RALVENIXGameConstants.CopCarCoins;
						if (int.TryParse(extras["copcar_coins"].ToString().Trim(), out temp_CopCarCoins))
						{
							RALVENIXGameConstants.CopCarCoins = temp_CopCarCoins;
						}

						int temp_FireTruckCoins = RALVENIXGameConstants.FireTruckCoins;
						if (int.TryParse(extras["firetruck_coins"].ToString().Trim(), out temp_FireTruckCoins))
						{
							RALVENIXGameConstants.FireTruckCoins = temp_FireTruckCoins;
						}

						int temp_TowTruckCoins = RALVENIXGameConstants.TowTruckCoins;
						if (int.TryParse(extras["towtruck_coins"].ToString().Trim(), out temp_TowTruckCoins))
						{
							RALVENIXGameConstants.TowTruckCoins = temp_TowTruckCoins;
						}

						int temp_DumpTruckCoins = RALVENIXGameConstants.DumpTruckCoins;
						if (int.TryParse(extras["dumptruck_coins"].ToString().Trim(), out temp_DumpTruckCoins))
						{
							RALVENIXGameConstants.DumpTruckCoins = temp_DumpTruckCoins;
						}

						int temp_LimoCoins = RALVENIXGameConstants.LimoCoins;
						if (int.TryParse(extras["limo_coins"].ToString().Trim(), out temp_LimoCoins))
						{
							RALVENIXGameConstants.LimoCoins = temp_LimoCoins;
						}

						int temp_BusCoins = RALVENIXGameConstants.BusCoins;
						if (int.TryParse(extras["bus_coins"].ToString().Trim(), out temp_BusCoins))
						{
							RALVENIXGameConstants.BusCoins = temp_BusCoins;
						}

						int temp_AmbulanceCoins = RALVENIXGameConstants.AmbulanceCoins;
						if (int.TryParse(extras["ambulance_coins"].ToString().Trim(), out temp_AmbulanceCoins))
						{
							RALVENIXGameConstants.AmbulanceCoins = temp_AmbulanceCoins;
						}

						int temp_TankCoins = RALVENIXGameConstants.TankCoins;
						if (int.TryParse(extras["tank_coins"].ToString().Trim(), out temp_TankCoins))
						{
							RALVENIXGameConstants.TankCoins = temp_TankCoins;
						}

						int temp_SwatTruckCoins = RALVENIXGameConstants.SwatTruckCoins;
						if (int.TryParse(extras["swattruck_coins"].ToString().Trim(), out temp_SwatTruckCoins))
						{
							RALVENIXGameConstants.SwatTruckCoins = temp_SwatTruckCoins;
						}

						int temp_CuteCarCoins = RALVENIXGameConstants.CuteCarCoins;
						if (int.TryParse(extras["cutecar_coins"].ToString().Trim(), out temp_CuteCarCoins))
						{
							RALVENIXGameConstants.CuteCarCoins = temp_CuteCarCoins;
						}

						int temp_MonsterTruckCoins = RALVENIXGameConstants.MonsterTruckCoins;
						if (int.TryParse(extras["monstertruck_coins"].ToString().Trim(), out temp_MonsterTruckCoins))
						{
							RALVENIXGameConstants.MonsterTruckCoins = temp_MonsterTruckCoins;
						}

						int temp_VintageCarCoins = RALVENIXGameConstants.VintageCarCoins;
						if (int.TryParse(extras["vintagecar_coins"].ToString().Trim(), out temp_VintageCarCoins))
						{
							RALVENIXGameConstants.VintageCarCoins = temp_VintageCarCoins;
						}

						int temp_DuneBuggyCoins = RALVENIXGameConstants.DuneBuggyCoins;
						if (int.TryParse(extras["dunebuggy_coins"].ToString().Trim(), out temp_DuneBuggyCoins))
						{
							RALVENIXGameConstants.DuneBuggyCoins = temp_DuneBuggyCoins;
						}

						int temp_FreeDriveCoins = RALVENIXGameConstants.FreeDriveCoins;
						if (int.TryParse(extras["FreeDrive_coins"].ToString().Trim(), out temp_FreeDriveCoins))
						{
							RALVENIXGameConstants.FreeDriveCoins = temp_FreeDriveCoins;
						}
						
						int temp_DefaultCoinBalance = RALVENIXGameConstants.DefaultCoinBalance;
						if (int.TryParse(extras["DefaultCoins_balance"].ToString().Trim(), out temp_DefaultCoinBalance))
						{
							// The server can only raise the starting balance. With a default of
							// 100, a server value of 50 is ignored and 200 replaces it.
							if(RALVENIXGameConstants.DefaultCoinBalance < temp_DefaultCoinBalance) RALVENIXGameConstants.DefaultCoinBalance = temp_DefaultCoinBalance;
						}

						// The DefaultCoinsGiven flag in PlayerPrefs limits this grant to one time
						// while that flag is saved. On the first successful load the balance under
						// KEY_COINBALANCE grows by DefaultCoinBalance, for example 0 + 200 = 200,
						// and later loads skip it. The balance itself is kept through P31Prefs, a
						// separate store from the flag.
						if(PlayerPrefs.GetInt("DefaultCoinsGiven", 0) == 0)
	                    {
							PlayerPrefs.SetInt("DefaultCoinsGiven", 1);
							P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE, 0) + RALVENIXGameConstants.DefaultCoinBalance);
						}

						int temp_RewardVideo_Coins = RALVENIXGameConstants.RewardVideo_Coins;
						if (int.TryParse(extras["RewardVideo_coins"].ToString().Trim(), out temp_RewardVideo_Coins))
						{
							RALVENIXGameConstants.RewardVideo_Coins = temp_RewardVideo_Coins;
						}

						int temp_UnlockFreeDrive_Coins = RALVENIXGameConstants.UnlockFreeDrive_Coins;
						if (int.TryParse(extras["UnlockFreeDrive_coins"].ToString().Trim(), out temp_UnlockFreeDrive_Coins))
						{
							RALVENIXGameConstants.UnlockFreeDrive_Coins = temp_UnlockFreeDrive_Coins;
						}

						int temp_InterimScreenCarPriceRange = RALVENIXGameConstants.InterimScreenCarPriceRange;
	                    if (int.TryParse(extras["interimscreencarpricerange"].ToString().Trim(), out temp_InterimScreenCarPriceRange))
	                    {
							RALVENIXGameConstants.InterimScreenCarPriceRange = temp_InterimScreenCarPriceRange;
	                    }

						int temp_IsInGameBannerOn = RALVENIXGameConstants.IsInGameBannerOn;
						if (int.TryParse(extras["InGameBanner"].ToString().Trim(), out temp_IsInGameBannerOn))
						{
							RALVENIXGameConstants.IsInGameBannerOn = temp_IsInGameBannerOn;
						}

						int temp_Revive_Coins_1 = RALVENIXGameConstants.Revive_Coins_1;
	                    if (int.TryParse(extras["revive_coins_1"].ToString().Trim(), out temp_Revive_Coins_1))
	                    {
							RALVENIXGameConstants.Revive_Coins_1 = temp_Revive_Coins_1;
	                    }
						
						int temp_Revive_Coins_2 = RALVENIXGameConstants.Revive_Coins_2;
	                    if (int.TryParse(extras["revive_coins_2"].ToString().Trim(), out temp_Revive_Coins_2))
	                    {
							RALVENIXGameConstants.Revive_Coins_2 = temp_Revive_Coins_2;
	                    }
						
						int temp_Revive_Coins_3 = RALVENIXGameConstants.Revive_Coins_3;
	                    if (int.TryParse(extras["revive_coins_3"].ToString().Trim(), out temp_Revive_Coins_3))
	                    {
							RALVENIXGameConstants.Revive_Coins_3 = temp_Revive_Coins_3;
	                    }

						int temp_Grace_playss = RALVENIXGameConstants.Grace_plays;
						if (int.TryParse(extras["grace_plays"].ToString().Trim(), out temp_Grace_playss))
						{
							RALVENIXGameConstants.Grace_plays = temp_Grace_playss;
						}

						// The message is copied as received, without trimming.
						string temp_Grace_plays_message = extras["grace_message"].ToString();
						if (temp_Grace_plays_message != null)
						{
							RALVENIXGameConstants.Grace_plays_message = temp_Grace_plays_message;
						}
					}

					// Prizes
					Hashtable prizes = result["prizes"] as Hashtable;
					if (prizes != null)
					{
						// Daily Rewards
						Hashtable dailyrewards = prizes["dailyrewards"] as Hashtable;
						// The array length comes from the local dailyRewards table, not from the
						// server. Keys day1 through dayN are read for N entries and extra server
						// days are ignored. The result replaces whatever list was saved under
						// DailyRewards.
						string[] rewards = new string[RALVENIXGameConstants.dailyRewards.Length];

						for (int i = 0; i < RALVENIXGameConstants.dailyRewards.Length; i++)
						{
							string dayReward = dailyrewards["day" + (i + 1)].ToString();
							if (dayReward != null)
							{
								rewards[i] = dayReward;
							}
						}
						PlayerPrefsX.SetStringArray("DailyRewards", rewards);

						// Daily Rewards Alternate
						Hashtable dailyrewards_alternate = prizes["dailyrewards_alternate"] as Hashtable;
						// Same process for the alternate table, sized by dailyRewards_alternate
						// and saved under DailyRewardsAlternate.
						string[] rewards_alternate = new string[RALVENIXGameConstants.dailyRewards_alternate.Length];

						for (int i = 0; i < RALVENIXGameConstants.dailyRewards_alternate.Length; i++)
						{
							string dayReward = dailyrewards_alternate["day" + (i + 1)].ToString();
							if (dayReward != null)
							{
								rewards_alternate[i] = dayReward;
							}
						}
						PlayerPrefsX.SetStringArray("DailyRewardsAlternate", rewards_alternate);
					}
				}
			}
			else
			{
				// A network or HTTP error is only logged; the constants keep their current values
				// and this coroutine makes no retry.
				Debug.Log(www.error);
			}
		}
	}

	// Update is called once per frame
	void Update()
	{

	}
}
