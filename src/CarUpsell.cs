/*
 * Shows coin-purchase offers once a level's win/lose state clears: a coroutine started on Start
 * polls RALVENIXGameConstants.Level_win_lose every half second, then ShowUpsellCar picks the
 * offers. The free-drive chapter offer comes first, and while its popup is active no car offer is
 * made in the same pass. Each offer is recorded in persisted flags (isFreeDriveUpSold, CarsUpsold)
 * so it is presented only once. BuyCrazyVehicle acts on the car slot stored in index by
 * ShowUpsellCar, so ShowUpsellCar must run before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prime31;
using System;

public class CarUpsell : MonoBehaviour
{
    /// <summary>
    /// Indexed by the same position as CarProperties._instance.Cars, so it needs at least as many
    /// entries as the highest car slot offered.
    /// </summary>
    public List<Sprite> carSprites = new List<Sprite>();
    public Image carImage;
    public Image carPurchasedImage;
    public Text carName;
    public Text carPurchasedName;
    public Text carCoins;
    public Text chapterCoins;
    public GameObject upsellPopup;
    public GameObject purchasedPopup;
    public GameObject chapterUpsellPopup;

    /// <summary>
    /// Car slot of the last offer set up by ShowUpsellCar and read by BuyCrazyVehicle; it stays 0
    /// if no car was offered.
    /// </summary>
    private int index;

    void Start()
    {
        StartCoroutine(SHowPopups());
    }

    IEnumerator SHowPopups()
    {
        // Polls instead of checking once, so the offer waits until the flag clears, however long
        // that takes.
        while (RALVENIXGameConstants.Level_win_lose)
        {
            yield return new WaitForSeconds(0.5f);
        }
        ShowUpsellCar();
    }

    /// <summary>
    /// Stored through PlayerPrefsX and false until first set, so the chapter offer survives
    /// restarts as already shown.
    /// </summary>
    public static bool isFreeDriveUpSold
    {
        get
        {
            return PlayerPrefsX.GetBool("isFreeDriveUpSold", false);
        }
        set
        {
            PlayerPrefsX.SetBool("isFreeDriveUpSold", value);
        }
    }

    public void ShowUpsellCar()
    {
        try
        {
            // Offers the chapter only when coins cover its cost, the mode is not yet unlocked and
            // the offer was never shown.
            if (ScoreManager.GetCoinBalance() >= RALVENIXGameConstants.UnlockFreeDrive_Coins && RALVENIXGameConstants.IsFreeDriveModeUnlocked != 1 && !isFreeDriveUpSold)
            {
                chapterCoins.text = RALVENIXGameConstants.UnlockFreeDrive_Coins.ToString("");
                chapterUpsellPopup.SetActive(true);
                isFreeDriveUpSold = true;
            }
            // Flags are changed in this local array and written back once after the loop.
            bool[] upsold = RALVENIXGameConstants.CarsUpsold;
            // Starts at 1, so the car in slot 0 is never offered.
            for (int i = 1; i < CarProperties._instance.Cars.Length; i++)
            {
                // For example, with 500 coins a locked, never-offered car costing 300 qualifies.
                // If several cars qualify, each is marked upsold, but the popup and index end up
                // showing the last one.
                if (ScoreManager.GetCoinBalance() >= CarProperties._instance.Cars[i].CoinValue &&
                upsold[i] == false && !CarProperties._instance.Cars[i]._IsCarUnlocked && !chapterUpsellPopup.activeSelf)
                {
                    carImage.sprite = carSprites[i];
                    carPurchasedImage.sprite = carSprites[i];
                    carName.text = "You can now unlock the \n" + CarProperties._instance.Cars[i]._CarName;
                    carPurchasedName.text = "You can now drive\naround the " + CarProperties._instance.Cars[i]._CarName;
                    carCoins.text = CarProperties._instance.Cars[i].CoinValue.ToString();
                    index = i;
                    upsellPopup.SetActive(true);
                    upsold[i] = true;
                }
            }
            // Writing back persists every flag set above, even when the popup only shows one car.
            RALVENIXGameConstants.CarsUpsold = upsold;

            if (upsellPopup.activeSelf)
            {
                // item_id is 1-based, so car slot 2 is logged as 3.
                GAHelper.LogEvent("present_offer", "item_id", index+1);
                GAHelper.LogEvent("present_offer", "item_name", CarProperties._instance.Cars[index]._CarName);
                GAHelper.LogEvent("present_offer", "item_category", "vehicle");
                GAHelper.LogEvent("present_offer", "chapter_name", RALVENIXGameConstants.GameMode == "FreeDrive" ? "fd" : "pm");
                GAHelper.LogEvent("present_offer", "level", GameManager.gameManager.thisLevelNumber);
            }
        }
        catch (Exception e)
        {
            // Any failure is only logged, and popups already activated above stay open.
            Debug.Log("Exception during Car Upsell. ERROR: " + e);
        }
    }

    public void BuyCrazyVehicle()
    {
        GAHelper.LogEvent("car", "get", "get");
        GAHelper.LogEvent("car", "car_name", CarProperties._instance.Cars[index]._CarName);
        GAHelper.LogEvent("car", "chapter_name", RALVENIXGameConstants.GameMode == "FreeDrive" ? "fd" : "pm");
        GAHelper.LogEvent("car", "level", RALVENIXGameConstants.startLevelNo);
        // Only the first matching garage source is logged, checked in this order, with "upsell" as
        // the fallback.
        if(RALVENIXGameConstants.GarageFromLevelSelect)
        {
            GAHelper.LogEvent("car", "source", "Level Select");
        } 
        else if (RALVENIXGameConstants.GarageFromLevelEnd)
        {
            GAHelper.LogEvent("car", "source", "Game Over");
        }
        else if (RALVENIXGameConstants.GarageFromFreeDrive)
        {
            GAHelper.LogEvent("car", "source", "Free Drive");
        } 
        else
        {
            GAHelper.LogEvent("car", "source", "upsell");
        }
        GAHelper.LogEvent("car", "session", RALVENIXGameConstants.SessionCounter);
        GAHelper.LogEvent("car", "coin_used", CarProperties._instance.Cars[index].CoinValue);
        GAHelper.LogEvent("car", "gameplays", RALVENIXGameConstants.gamesCompleted);
        // Analytics above are sent even if the purchase does not go through. With 1000 coins and a
        // 300-coin car, 700 is stored.
        if (ScoreManager.GetCoinBalance() >= CarProperties._instance.Cars[index].CoinValue)
        {
            GAHelper.UserProperty("unlock_car", index.ToString());
            GAHelper.LogEvent("car", "buy", "buy");
            GAHelper.LogEvent("car", "unlock", "unlock");
            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE,
            ScoreManager.GetCoinBalance() - CarProperties._instance.Cars[index].CoinValue);
            // Unlock state is kept per car under a key built from its name.
            P31Prefs.setBool("CarIsUnlock_" + CarProperties._instance.Cars[index]._CarName, true);

            GameOver._inst.coinBalance.text = ScoreManager.GetCoinBalance().ToString("");
            purchasedPopup.SetActive(true);
            if (CarProperties._instance.Cars[index]._CarName == "Taxi")
                GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_LicensedDriver);
            // Ends true only if every car, slot 0 included, has its unlock key set, because the
            // loop breaks at the first locked one.
            bool allCarsUnlock = false;
            for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
            {
                if (!P31Prefs.getBool("CarIsUnlock_" + CarProperties._instance.Cars[i]._CarName))
                {
                    allCarsUnlock = false;
                    break;
                }
                else
                    allCarsUnlock = true;
            }
            GAHelper.LogEvent("present_offer", "get_it_now", 1);
            GAHelper.LogEvent("spend_virtual_currency", "item_name", "vehicles");
            GAHelper.LogEvent("spend_virtual_currency", "virtual_currency_name", "coins");
            GAHelper.LogEvent("spend_virtual_currency", "value", CarProperties._instance.Cars[index].CoinValue);
            if (allCarsUnlock)
                GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_CrazyCollector);
        }
    }

    public void BuyChapter()
    {
        // Deducts from the stored balance, which defaults to 0. With 800 coins and a 500-coin
        // chapter, 300 remains.
        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, P31Prefs.getInt(
            RALVENIXGameConstants.KEY_COINBALANCE, 0) - RALVENIXGameConstants.UnlockFreeDrive_Coins);
        GameOver._inst.coinBalance.text = ScoreManager.GetCoinBalance().ToString();

        GAHelper.LogEvent("unlock_chapter", "chapter_name", "fd");
        GAHelper.LogEvent("unlock_chapter", "coin_balance", P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE, 0));
        GAHelper.LogEvent("unlock_chapter", "last_unlocked_chapter", "pm");
        GAHelper.LogEvent("unlock_chapter", "last_unlocked_level", RALVENIXGameConstants.gamesCompleted);
        // Setting this stops ShowUpsellCar from offering the chapter again.
        RALVENIXGameConstants.IsFreeDriveModeUnlocked = 1;
        GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_DrivingPro);
    }

    public void BuyLater()
    {
        // Only logs the decline and changes no state.
        GAHelper.LogEvent("present_offer", "later", 1);
    }

    void Update()
    {

    }
}
