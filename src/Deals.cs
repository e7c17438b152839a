using UnityEngine;
using UnityEngine.SceneManagement;
using Prime31;

/// <summary>
/// Car packs sold through in-app billing (scene "Deals"): pack 1 the starter deal, 2 the SUVs,
/// 3 the police cars. Each owned pack unlocks its cars and, like no-ads, stops the ads. A car of a
/// pack can be looked at in 3D in "DealsCarsView".
/// </summary>
public class Deals : MonoBehaviour
{
	/// <summary>The pack shown when the scene opens (BaseGarage sets 3 for the police pack).</summary>
	public static int LastOpenPack = 1;
	/// <summary>Prefab name of the car that DealsCarsView shows.</summary>
	public static string CarViewin3D;

	static readonly string[] productIds = { "com.ralnovan.ctd.deal1", "com.ralnovan.ctd.suvdeal", "com.ralnovan.ctd.policedeal" };
	static readonly string[][] packCars = {
		new string[] { "Aston_Martin_DB5", "Rolls_Royce" },
		new string[] { "GMC_Yukov", "Jeep_Compass" },
		new string[] { "Bmw_PoliceCar", "Lamborghini_PoliceCar" }
	};
	public GameObject[] packPanels;

	void Start()
	{
		OpenPack(LastOpenPack);
	}

	/// <summary>Shows pack 1..3.</summary>
	public void OpenPack(int pack)
	{
		LastOpenPack = pack;
		for (int i = 0; i < packPanels.Length; i++)
			packPanels[i].SetActive(i == pack - 1);
	}

	public void ViewCarIn3D(string carName)
	{
		CarViewin3D = carName;
		SceneManager.LoadScene("DealsCarsView");
	}

	public void BuyPack(int pack)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			return;
		}
		IAP.purchaseNonconsumableProduct(productIds[pack - 1], (didSucceed, error) =>
		{
			if (!didSucceed)
			{
				Debug.Log("Purchase Error: " + error);
				return;
			}
			if (pack == 1)
				RALVENIXGameConstants.Deal1Purchased = true;
			else if (pack == 2)
				RALVENIXGameConstants.SUV_DealPurchased = true;
			else
				RALVENIXGameConstants.PoliceCars_DealPurchased = true;
			foreach (string car in packCars[pack - 1])
				P31Prefs.setBool("CarIsUnlock_" + car, true);
			PlayerPrefs.Save();
			GAHelper.LogEvent("iap", "iap_name", productIds[pack - 1]);
		});
	}

	/// <summary>Back key and back button: to the garage the deals were opened from (BaseGarage restores its car), else the chapter screen.</summary>
	public void BackFromDeals()
	{
		if (BaseGarage.DealsFromGarage)
		{
			SceneManager.LoadScene("Garage");
		}
		else
		{
			RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
			SceneManager.LoadScene("ChapterSelect");
		}
	}
}
