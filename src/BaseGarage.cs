/*
 * Runs the garage scene. It builds a sorted list of the shared car definitions, spawns the chosen
 * car's prefab on a turntable, and keeps the purchase, stats, color and navigation UI matched to
 * the car at RALVENIXGameConstants.Last_Current_Index. Start picks that index, and
 * _PreInitializing fills LocalGarageOrder, calls Init and spawns the car. _Next, _Previous and
 * PreInit each respawn the car and repeat the same UI steps. Unlocks, coin balance, chosen color
 * and slider position persist in P31Prefs and PlayerPrefs keys built from the car name, and every
 * purchase ends by running ReInit.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
using System.Collections.Generic;

/// <summary>
/// Scene MonoBehaviour for the garage. Nearly every method reads the current car as
/// LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index], so that index must stay between 0
/// and LocalGarageOrder.Count - 1 whenever any of them runs, including Update on the first frame.
/// </summary>
public class BaseGarage : MonoBehaviour
{

    /// <summary>
    /// Kind of vehicle on display. This class only ever assigns car or bus, and it picks bus only
    /// for the car named AecRm1954.
    /// </summary>
    public enum vehicleType { car, bus, miniBus };
    /// <summary>
    /// The CarProperties._instance.Cars entries in garage order, sorted ascending by
    /// _CarNumbInGarage. Position i is the car shown as number i + 1 in the CarNumber label. It is
    /// rebuilt after the unlock flags in CarProperties are updated, so its entries carry the
    /// current flags.
    /// </summary>
    public List<_CarProperties> LocalGarageOrder = new List<_CarProperties>();
    #region Fields
    public Transform carSpawnPoint;
    /// <summary>
    /// CarSpeed receives the speed with a "kph" suffix, and CoinButtonText receives the coin price
    /// of a car that can be bought with coins.
    /// </summary>
    public Text CarSpeed, CarHealth, carAverageEarning, CoinButtonText;
    public GameObject ColorButtonParent, ColorSliderParent, ColorSliderPurchase;
    public Button ColorButton_1, ColorButton_2, ColorButton_3, ColorButton_4, ColorSliderButton;
    /// <summary>
    /// Working color built by ColorSliderValueChange. Only r, g and b are written, so its alpha
    /// keeps whatever value it already holds.
    /// </summary>
    public Color ColorFromSlider;
    public Slider ColorSlider;
    /// <summary>
    /// Color built from DemoSlider by the same ramp. It is applied to the car but never saved.
    /// </summary>
    public Color DemoColorFromSlider;
    public Slider DemoSlider;
    public Button CoinsButton, SelectCurrentCar, PoliceCarPackButton;
    public Button NextButton, PreviousButton;
    /// <summary>
    /// Anchored position the coin button moves to when a car can be bought with either coins or an
    /// IAP.
    /// </summary>
    Vector3 CoinButtonPosition = new Vector3(265,-85);
    /// <summary>
    /// Number of cars taken from CarProperties._instance.Cars, set in _PreInitializing after its
    /// first frame. It bounds the unlock-marking loops in Reiterate_Cars and ReInit, so it stays 0
    /// until then.
    /// </summary>
    int CurrentListSize;
    /// <summary>
    /// Repeat budget for Reiterate_Cars. While it is zero or above, each pass starts one more pass
    /// and decrements it.
    /// </summary>
    int counter;

    public Text coinBalance;
    /// <summary>
    /// At least six entries are needed, because every health fill loop indexes 0 to 5.
    /// </summary>
    public GameObject[] healthBars;
    public GameObject[] speedBars;
    public Sprite barON, barOFF;
    public GameObject CarLockedPopUp;
    public Text CarNumber;
    /// <summary>
    /// One-based position of the current car, used only to build the CarNumber label.
    /// </summary>
    int carnumb;

    /// <summary>
    /// WhiteSelected is the sprite Update puts on the select button every frame.
    /// </summary>
    public Sprite WhiteSelected, YellowUnselected;

    public GameObject NotEnoughCoinsSlider;
    public Text ComboPrice;
    public Text ColorSliderDynamic;
    public GameObject ComboButton;
    public RectTransform buttonGlow;
    public Text averageCoins;

    [HideInInspector]
    public GameObject CurrentVisibleCar;
    #endregion


    /// <summary>
    /// Car names that get no paint options. When the current car is in this list, the swatch panel,
    /// the slider panel and the slider purchase panel are all hidden.
    /// </summary>
    public List<string> publicVehicles = new List<string> { "Taxi", "CopCar", "FireTruck", "Ambulance", "SwatTruck", "Tank"}; 

    #region ConstructorFunctions
    /// <summary>
    /// Registers the garage instance and restores normal time before Start runs.
    /// </summary>
    void Awake()
    {
        // The first garage to wake becomes _inst, and a later one leaves the existing reference in
        // place.
        if (_inst == null)
            _inst = this;
        // Update's camera Lerp and ReInit's WaitForSeconds both depend on scaled time. A scene
        // that arrived with timeScale at 0 would freeze them.
        Time.timeScale = 1;
    }
    #endregion

    /// <summary>
    /// Static handle to the garage instance, set in Awake.
    /// </summary>
    public static BaseGarage _inst;

    /// <summary>
    /// Returns the turntable and orbit camera to their default pose before a car is shown. The base
    /// scale is read from vehicleBaseScales at the current index, so that list needs an entry for
    /// every garage position.
    /// </summary>
    private void ResetBase()
    {
        Camera.main.GetComponent<MouseOrbitImproved>().ResetPos();
        // The turntable's parent goes back to a fixed yaw, and the base is re-centred, so every
        // car is first seen from the same angle.
        vehicleBase.parent.transform.eulerAngles = new Vector3(0, -141.078f, 0);
        vehicleBase.localPosition = new Vector3();
        vehicleBase.localScale = vehicleBaseScales[RALVENIXGameConstants.Last_Current_Index];
        Camera.main.GetComponent<MouseOrbitImproved>().ResetPos();
    }

    public GameObject dealsButton;

    public List<Vector3> vehicleBaseScales = new List<Vector3>();
    public Transform vehicleBase;
    /// <summary>
    /// Static, so the value stays after this scene unloads.
    /// </summary>
    public static vehicleType currentVehicleType = vehicleType.car;
    /// <summary>
    /// OpenDeals and OpenPoliceCarPack set this before loading the Deals scene. Start clears it on
    /// the next garage load and restores CarNumberFromGarageToDeals as the current index, so the
    /// player comes back to the same car.
    /// </summary>
    public static bool DealsFromGarage;
    public static int CarNumberFromGarageToDeals;
    /// <summary>
    /// Cached Cars component of the spawned car, used by Update's color logic. It is searched for
    /// again whenever it is null, which Unity's overloaded null check also reports once that car
    /// object is destroyed.
    /// </summary>
    private Cars TempCarForColorPallete;

    /// <summary>
    /// Logs where the garage was opened from, picks the starting car index, builds the list and
    /// spawns the car through _PreInitializing, then sets the color panels, slider position and
    /// swatch glow for that car.
    /// </summary>
    public void Start()
    {
        Debug.Log("Nearest " + RALVENIXGameConstants.Last_Current_Index);
        coinBalance.text = ScoreManager.GetCoinBalance().ToString();
        ComboPrice.text = RALVENIXGameConstants.Combo_Pack_IAP;
        // Only the first source flag that is set gets logged, checked in this order: free drive,
        // interim screen, level end, level select, pause screen.
        if (RALVENIXGameConstants.GarageFromFreeDrive)
        {
            GAHelper.LogEvent("open_garage", "source", "freedrive");
        }
        else if (RALVENIXGameConstants.GarageFromInterimScreen)
        {
            GAHelper.LogEvent("open_garage", "source", "interim_screen");
        }
        else if (RALVENIXGameConstants.GarageFromLevelEnd)
        {
            GAHelper.LogEvent("open_garage", "source", "end_screen");
        }
        else if (RALVENIXGameConstants.GarageFromLevelSelect)
        {
            GAHelper.LogEvent("open_garage", "source", "level_select");
        }
        else if (RALVENIXGameConstants.GarageFromPauseScreen)
        {
            GAHelper.LogEvent("open_garage", "source", "pause_screen");
        }

        // The first matching case picks the index. Returning from Deals restores the stored index,
        // and returning from the interim popup keeps the current one. A pending car-unlock popup
        // selects that car; CarUnlockPopUpNumber is one-based, so 5 gives index 4. Otherwise the
        // saved CurrentCar is looked up by name, and with no saved car the first car is shown.
        if (DealsFromGarage == true)
        {
            DealsFromGarage = false;
            RALVENIXGameConstants.Last_Current_Index = CarNumberFromGarageToDeals;
        }
        else if (InterimScreen.comingFromInterimScreenPopup == true)
        {
            InterimScreen.comingFromInterimScreenPopup = false;
        }
        else if (PlayerPrefs.HasKey("CurrentCar") && RALVENIXGameConstants.CarUnlockBlip == true)
        {
            RALVENIXGameConstants.Last_Current_Index = RALVENIXGameConstants.CarUnlockPopUpNumber - 1;
            RALVENIXGameConstants.CarUnlockBlip = false;
        }
        else if (PlayerPrefs.HasKey("CurrentCar") && RALVENIXGameConstants.CarUnlockBlip == false)
        {
            // Looks up the saved car name in CarProperties._instance.Cars and turns its one-based
            // garage number into an index, so garage number 3 gives index 2. This matches
            // LocalGarageOrder positions when garage numbers run 1, 2, 3 without gaps. With no
            // match the index keeps its earlier value.
            for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
            {
                if (PlayerPrefs.GetString("CurrentCar") == CarProperties._instance.Cars[i]._CarName)
                {
                    RALVENIXGameConstants.Last_Current_Index = CarProperties._instance.Cars[i]._CarNumbInGarage - 1;
                }
            }
        }
        else
        {
            RALVENIXGameConstants.Last_Current_Index = 0;
        }
        // StartCoroutine runs _PreInitializing synchronously up to its first yield.
        // LocalGarageOrder is therefore already filled and sorted when the lines below index into
        // it, even though Init and the spawn happen a frame later.
        StartCoroutine(_PreInitializing());


        // Once the color picker is owned, the slider replaces both the swatches and the picker
        // offer.
        if (RALVENIXGameConstants.IsColorPickerPurchased)
        {
            ColorButtonParent.SetActive(false);
            ColorSliderPurchase.SetActive(false);
            ColorSliderParent.SetActive(true);
        }
        // Restores this car's saved slider position. PlayerPrefs.GetFloat returns 0 for a car
        // never adjusted, which is the pure red end of the ramp in ColorSliderValueChange.
        ColorSlider.value = PlayerPrefs.GetFloat(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName + "ColoSliderVal");
        ColorSliderDynamic.text = RALVENIXGameConstants.colorsliderunlock_coins.ToString();

        // Only AecRm1954 counts as a bus; every other car resets the static type to car.
        if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName == "AecRm1954")
        {
            BaseGarage.currentVehicleType = BaseGarage.vehicleType.bus;
        }
        else
        {
            BaseGarage.currentVehicleType = BaseGarage.vehicleType.car;
        }

        // Runs after the index is final, because ResetBase picks the base scale by that index.
        ResetBase();

        // Saved color choice for this car: 0 to 3 are the swatches and 4 is the slider color. The
        // glow moves 75 units per swatch, from -200 for swatch 0 to 25 for swatch 3. A value of 4,
        // or any other value, leaves the glow where it is. A car with no saved choice reads 0.
        var temp_currentcolor = PlayerPrefs.GetInt("CurrentColorOf_" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName);

        if (temp_currentcolor == 0)
            buttonGlow.anchoredPosition = new Vector2(-200, buttonGlow.anchoredPosition.y);
        else if (temp_currentcolor == 1)
            buttonGlow.anchoredPosition = new Vector2(-125,buttonGlow.anchoredPosition.y);
        else if (temp_currentcolor == 2)
            buttonGlow.anchoredPosition = new Vector2(-50,buttonGlow.anchoredPosition.y);
        else if (temp_currentcolor == 3)
            buttonGlow.anchoredPosition = new Vector2(25,buttonGlow.anchoredPosition.y);
    }

    /// <summary>
    /// Decides whether the combo offer is shown. It is hidden once the combo was bought, or once
    /// every car in LocalGarageOrder has its CarIsUnlock_ key set and NoAdsPurchased is also true.
    /// A single locked car breaks out with false, and an empty list leaves the flag false. Update
    /// calls this every frame.
    /// </summary>
    void CheckForAllCarPurchase()
    {
        bool IsAllCarsPurchased = false;
        for (int i = 0; i < LocalGarageOrder.Count; i++)
        {
            if (P31Prefs.getBool("CarIsUnlock_" + LocalGarageOrder[i]._CarName) == false)
            {
                IsAllCarsPurchased = false;
                break;
            }
            else
            {
                // The flag takes NoAdsPurchased rather than true, so owning every car alone does
                // not hide the combo.
                IsAllCarsPurchased = RALVENIXGameConstants.NoAdsPurchased;
            }
        }

        if (RALVENIXGameConstants.ComboPurchased || IsAllCarsPurchased)
        {
            ComboButton.SetActive(false);
        }
        else
        {
            ComboButton.SetActive(true);
        }

    }


    /// <summary>
    /// Respawns the current car and redraws the whole garage UI for it, running _PreInitializing
    /// again along the way.
    /// </summary>
    public void PreInit()
    {
        Destroy(CurrentVisibleCar);
        StartCoroutine(_PreInitializing());
        // The spawn height is forced to 1.5 so each car starts at the same height. The car is then
        // parented to the orbit camera's garageBaseObject so that it turns with the base.
        carSpawnPoint.position = new Vector3(carSpawnPoint.position.x, 1.5f, carSpawnPoint.position.z);
        CurrentVisibleCar = Instantiate(Resources.Load("CarsPrefab/" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName.ToString()), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;
        CurrentVisibleCar.transform.parent = Camera.main.GetComponent<MouseOrbitImproved>().garageBaseObject;

        if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName == "AecRm1954")
        {
            BaseGarage.currentVehicleType = BaseGarage.vehicleType.bus;
        }
        else
        {
            BaseGarage.currentVehicleType = BaseGarage.vehicleType.car;
        }

        string temp_carname = CurrentVisibleCar.GetComponent<Cars>().carName;
        // These three bus prefabs, named by the spawned Cars component, get only the slider-style
        // control. Without the picker, their four swatch buttons are hidden and the slider
        // purchase button stays visible.
        if (temp_carname == "Topsy_Turvy_Bus" || temp_carname == "Minibird_Bus" || temp_carname == "Monster_Bus")
        {
            if (RALVENIXGameConstants.IsColorPickerPurchased)
            {
                ColorButtonParent.SetActive(false);
                ColorSliderPurchase.SetActive(false);
                ColorSliderParent.SetActive(true);
            }
            else
            {
                ColorButton_1.transform.parent.gameObject.SetActive(false);
                ColorButton_2.transform.parent.gameObject.SetActive(false);
                ColorButton_3.transform.parent.gameObject.SetActive(false);
                ColorButton_4.transform.parent.gameObject.SetActive(false);
                ColorSliderButton.gameObject.SetActive(true);
            }
        }
        else
        {
            // Other cars without the picker keep the slider purchase button. AecRm1954, the two
            // police cars and London_Taxi get no swatch panel, and all remaining cars get all four
            // swatches.
            if (RALVENIXGameConstants.IsColorPickerPurchased)
            {
                ColorButtonParent.SetActive(false);
                ColorSliderPurchase.SetActive(false);
                ColorSliderParent.SetActive(true);
            }
            else
            {
                string temp_carName = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName;
                if (temp_carName == "AecRm1954" || temp_carName == "Bmw_PoliceCar" || temp_carName == "Lamborghini_PoliceCar" || temp_carName == "London_Taxi")
                {
                    ColorButtonParent.SetActive(false);
                    ColorSliderParent.SetActive(false);
                    ColorSliderPurchase.SetActive(false);
                }
                else
                {
                    ColorButtonParent.SetActive(true);
                    ColorButton_1.transform.parent.gameObject.SetActive(true);
                    ColorButton_2.transform.parent.gameObject.SetActive(true);
                    ColorButton_3.transform.parent.gameObject.SetActive(true);
                    ColorButton_4.transform.parent.gameObject.SetActive(true);
                }
                ColorSliderButton.gameObject.SetActive(true);
                ColorSliderParent.SetActive(false);
                ColorSliderPurchase.SetActive(false);
            }
        }

        // Buttons follow the car's unlock flags, tested as exact combinations. Level-only hides
        // both buttons, coin-only shows the price button, IAP-only hides both, and coin-plus-IAP
        // shows the price and moves the button to CoinButtonPosition. Any unlocked car shows
        // Select and writes its CarIsUnlock_ key as true. Any other combination leaves the buttons
        // as they were.
        if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(false);
            SelectCurrentCar.gameObject.SetActive(false);
        }
        else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(true);
            SelectCurrentCar.gameObject.SetActive(false);
            CoinButtonText.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString();
        }
        else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(false);
            SelectCurrentCar.gameObject.SetActive(false);
            string iapName = FindObjectOfType<Cars>().carName + "_IAP";
        }
        else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(true);
            SelectCurrentCar.gameObject.SetActive(false);
            CoinButtonText.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString();
            string iapName = FindObjectOfType<Cars>().carName + "_IAP";

            CoinsButton.GetComponent<RectTransform>().anchoredPosition = CoinButtonPosition;
        }
        else if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(false);
            SelectCurrentCar.gameObject.SetActive(true);
            P31Prefs.setBool("CarIsUnlock_" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName, true);
        }

        // Six bars are lit up to the car's _Health, so a health of 4 gives barON to bars 0 to 3
        // and barOFF to bars 4 and 5. A health of 0 or less turns all six off.
        if (RALVENIXGameConstants.Last_Current_Index >= 0 && RALVENIXGameConstants.Last_Current_Index < LocalGarageOrder.Count)
        {
            for (int i = 0; i < 6; i++)
            {
                if (i < LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._Health)
                {
                    healthBars[i].GetComponent<Image>().sprite = barON;
                }
                else
                {
                    healthBars[i].GetComponent<Image>().sprite = barOFF;
                }
            }
            CarSpeed.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._Speed.ToString() + "kph";
            SetAverageCoins();

            // The swatch buttons take _PalleteColor entries 0 to 3, so every car needs at least
            // four palette colors.
            ColorButton_1.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[0];
            ColorButton_2.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[1];
            ColorButton_3.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[2];
            ColorButton_4.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[3];
        }



        // Previous is turned off at index 0, and Next is turned on for that index and any later
        // one.
        if (RALVENIXGameConstants.Last_Current_Index == 0)
        {
            PreviousButton.interactable = false;
            NextButton.interactable = true;
        }
        else if (RALVENIXGameConstants.Last_Current_Index > 0)
        {
            NextButton.interactable = true;
        }
        else
        {
            PreviousButton.interactable = true;
        }


        // Final say on the panels when the picker is owned: publicVehicles lose every color panel,
        // and all other cars show only the slider.
        if (RALVENIXGameConstants.IsColorPickerPurchased)
        {
            string temp_name = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName;
            if (publicVehicles.Contains(temp_name))
            {
                {
                    ColorButtonParent.SetActive(false);
                    ColorSliderPurchase.SetActive(false);
                    ColorSliderParent.SetActive(false);
                }
            }
            else
            {
                ColorButtonParent.SetActive(false);
                ColorSliderPurchase.SetActive(false);
                ColorSliderParent.SetActive(true);
            }
        }
        // Re-reads the slider position, because the car may have changed since Start set it.
        ColorSlider.value = PlayerPrefs.GetFloat(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName + "ColoSliderVal");
    }

    /// <summary>
    /// Copies every car from CarProperties._instance.Cars into LocalGarageOrder, sorts it by garage
    /// number and applies saved unlocks. After one frame it records the car count, runs Init, and
    /// spawns the current car's prefab in place of any shown one.
    /// </summary>
    private IEnumerator _PreInitializing()
    {
        //Each Car's _isUnlocked true if their P31Prefs is True
        for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
        {
            LocalGarageOrder.Add(CarProperties._instance.Cars[i]);
        }
        // sort by garage number
        LocalGarageOrder = LocalGarageOrder.OrderBy(x => x._CarNumbInGarage).ToList();

        // Stops at the first car whose CarIsUnlock_ key is set, marks that car unlocked with every
        // purchase route off, and hands the rest to Reiterate_Cars. If no car is unlocked, nothing
        // changes and Reiterate_Cars is not started.
        for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
        {
            if (P31Prefs.getBool("CarIsUnlock_" + CarProperties._instance.Cars[i]._CarName))
            {
                CarProperties._instance.Cars[i]._IsCarUnlocked = true;
                CarProperties._instance.Cars[i]._UnlockByCoin = false;
                CarProperties._instance.Cars[i]._UnlockByIAP = false;
                CarProperties._instance.Cars[i]._UnlockByLevel = false;

                // Reiterate_Cars runs up to its own first yield at once, before CurrentListSize is
                // set below. On the very first garage load its first pass therefore marks nothing
                // and only rebuilds the list; later passes, run after the size is set, do the
                // marking.
                StartCoroutine(Reiterate_Cars());
                break;
            }
        }
        // Waits one frame before the size, Init and the spawn.
        yield return new WaitForEndOfFrame();




        // counter starts at the car count, which is the repeat budget for the Reiterate_Cars chain
        // started above.
        CurrentListSize = CarProperties._instance.Cars.Length;
        counter = CurrentListSize;

        Init();

        Destroy(CurrentVisibleCar);
        carSpawnPoint.position = new Vector3(carSpawnPoint.position.x, 1.5f, carSpawnPoint.position.z);
        // The prefab is loaded from Resources at CarsPrefab/<_CarName>, so every car name must
        // match a prefab there.
        CurrentVisibleCar = Instantiate(Resources.Load("CarsPrefab/" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName.ToString()), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;
        CurrentVisibleCar.transform.parent = Camera.main.GetComponent<MouseOrbitImproved>().garageBaseObject;
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Rebuilds LocalGarageOrder from scratch each pass. It marks every car with a set CarIsUnlock_
    /// key as unlocked with no purchase route, re-adds and sorts all cars, waits a frame, then runs
    /// Init. While counter is zero or more, it first starts another pass and decrements counter, so
    /// one call leads to about counter + 1 more passes, each redrawing the UI.
    /// </summary>
    private IEnumerator Reiterate_Cars()
    {
        LocalGarageOrder.Clear();


        // Limited by CurrentListSize, which is 0 until _PreInitializing assigns it.
        for (int i = 0; i < CurrentListSize; i++)
        {
            if (P31Prefs.getBool("CarIsUnlock_" + CarProperties._instance.Cars[i]._CarName))
            {
                CarProperties._instance.Cars[i]._IsCarUnlocked = true;
                CarProperties._instance.Cars[i]._UnlockByCoin = false;
                CarProperties._instance.Cars[i]._UnlockByIAP = false;
                CarProperties._instance.Cars[i]._UnlockByLevel = false;
            }
        }

        // Every car is re-added after marking, so the rebuilt list holds all cars in their current
        // state, not just the unlocked ones.
        for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
        {
            LocalGarageOrder.Add(CarProperties._instance.Cars[i]);
        }

        // sort by garage number
        LocalGarageOrder = LocalGarageOrder.OrderBy(x => x._CarNumbInGarage).ToList();
        // The one-frame wait spreads the repeated passes across frames.
        yield return new WaitForEndOfFrame();
        if (counter >= 0)
        {
            StartCoroutine(Reiterate_Cars());
            counter--;
        }
        Init();
    }

    /// <summary>
    /// Refresh run after any purchase. It clears and rebuilds LocalGarageOrder with the current
    /// unlock keys applied, then waits 0.25 seconds of scaled time before Init redraws the buttons,
    /// stats, swatches and navigation for the same index.
    /// </summary>
    public IEnumerator ReInit()
    {
        // Clearing first keeps the rebuilt list at one entry per car.
        LocalGarageOrder.Clear();

        for (int i = 0; i < CurrentListSize; i++)
        {
            if (P31Prefs.getBool("CarIsUnlock_" + CarProperties._instance.Cars[i]._CarName))
            {
                CarProperties._instance.Cars[i]._IsCarUnlocked = true;
                CarProperties._instance.Cars[i]._UnlockByCoin = false;
                CarProperties._instance.Cars[i]._UnlockByIAP = false;
                CarProperties._instance.Cars[i]._UnlockByLevel = false;
            }
        }

        for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
        {
            LocalGarageOrder.Add(CarProperties._instance.Cars[i]);
        }

        // sort by garage number
        LocalGarageOrder = LocalGarageOrder.OrderBy(x => x._CarNumbInGarage).ToList();

        yield return new WaitForSeconds(0.25f);
        Init();
    }

    /// <summary>
    /// Redraws the purchase buttons, stats, swatches and navigation for the current index without
    /// respawning the car, and always hides the police pack button. It checks
    /// FindObjectOfType&lt;Cars&gt; for null, because the car can be absent when this runs from
    /// _PreInitializing.
    /// </summary>
    private void Init()
    {
        PoliceCarPackButton.gameObject.SetActive(false);

        if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(false);
            SelectCurrentCar.gameObject.SetActive(false);
        }
        else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(true);
            SelectCurrentCar.gameObject.SetActive(false);
            CoinButtonText.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString();
        }
        else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(false);
            SelectCurrentCar.gameObject.SetActive(false);
            if (FindObjectOfType<Cars>() != null)
            {
                string iapName = FindObjectOfType<Cars>().carName + "_IAP";
            }
        }
        else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(true);
            SelectCurrentCar.gameObject.SetActive(false);
            CoinButtonText.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString();
            if (FindObjectOfType<Cars>() != null)
            {
                string iapName = FindObjectOfType<Cars>().carName + "_IAP";
            }
            CoinsButton.GetComponent<RectTransform>().anchoredPosition = CoinButtonPosition;
        }
        else if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(false);
            SelectCurrentCar.gameObject.SetActive(true);
            P31Prefs.setBool("CarIsUnlock_" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName, true);
        }

        // Same six-bar health fill as PreInit. This path has no bounds check, so the index must
        // already be valid.
        for (int i = 0; i < 6; i++)
        {
            if (i < LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._Health)
            {
                healthBars[i].GetComponent<Image>().sprite = barON;
            }
            else
            {
                healthBars[i].GetComponent<Image>().sprite = barOFF;
            }
        }
        CarSpeed.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._Speed.ToString() + "kph";
        SetAverageCoins();

        // Unlike PreInit, this turns the swatch panel on for every car outside publicVehicles,
        // whether or not the picker is owned.
        string temp_name = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName;
        if (publicVehicles.Contains(temp_name))
        {
            ColorButtonParent.SetActive(false);
            ColorSliderPurchase.SetActive(false);
            ColorSliderParent.SetActive(false);
        }
        else
        {
            ColorButtonParent.SetActive(true);


            ColorButton_1.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[0];
            ColorButton_2.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[1];
            ColorButton_3.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[2];
            ColorButton_4.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[3];
        }



        // Previous is off at index 0. At or past the last index, Next is off and Previous is on.
        // Indexes in between keep the interactable state they already had.
        if (RALVENIXGameConstants.Last_Current_Index == 0)
        {
            PreviousButton.interactable = false;
            NextButton.interactable = true;
        }
        else if (RALVENIXGameConstants.Last_Current_Index >= LocalGarageOrder.Count - 1)
        {
            NextButton.interactable = false;
            PreviousButton.interactable = true;
        }
        else if (RALVENIXGameConstants.Last_Current_Index == 0)
        {
            PreviousButton.interactable = false;
            NextButton.interactable = true;
        }
        SetAverageCoins();
    }

    /// <summary>
    /// Shows the average-earnings figure for the current car by matching its _CarName against a
    /// fixed set of names. A name not listed, such as any car added later, falls back to the Sedan
    /// figure.
    /// </summary>
    void SetAverageCoins()
    {
        string myCarName = string.Empty;
        myCarName = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName;
        switch (myCarName)
        {
            case "Sedan":
                averageCoins.text = RALVENIXGameConstants.SedanAverageCoins.ToString();
                break;
            case "Taxi":
                averageCoins.text = RALVENIXGameConstants.TaxiAverageCoins.ToString();
                break;
            case "CopCar":
                averageCoins.text = RALVENIXGameConstants.CopAverageCoins.ToString();
                break;
            case "FireTruck":
                averageCoins.text = RALVENIXGameConstants.FireAverageCoins.ToString();
                break;
            case "TowTruck":
                averageCoins.text = RALVENIXGameConstants.TowAverageCoins.ToString();
                break;
            case "DumpTruck":
                averageCoins.text = RALVENIXGameConstants.DumpAverageCoins.ToString();
                break;
            case "DuneBuggy":
                averageCoins.text = RALVENIXGameConstants.DuneAverageCoins.ToString();
                break;
            case "Ambulance":
                averageCoins.text = RALVENIXGameConstants.AmbulanceAverageCoins.ToString();
                break;
            case "Tank":
                averageCoins.text = RALVENIXGameConstants.TankAverageCoins.ToString();
                break;
            case "SwatTruck":
                averageCoins.text = RALVENIXGameConstants.SwatAverageCoins.ToString();
                break;
            case "CuteCar":
                averageCoins.text = RALVENIXGameConstants.CuteAverageCoins.ToString();
                break;
            case "MonsterTruck":
                averageCoins.text = RALVENIXGameConstants.MonsterAverageCoins.ToString();
                break;
            case "Bus":
                averageCoins.text = RALVENIXGameConstants.BusAverageCoins.ToString();
                break;
            case "VintageCar":
                averageCoins.text = RALVENIXGameConstants.VintageAverageCoins.ToString();
                break;
            case "Limo":
                averageCoins.text = RALVENIXGameConstants.LimoAverageCoins.ToString();
                break;
            default:
                averageCoins.text = RALVENIXGameConstants.SedanAverageCoins.ToString();
                break;
        }
    }

    /// <summary>
    /// Refreshes the select button, car counter, coin balance, camera framing, color panels and
    /// combo offer every frame. Because it indexes LocalGarageOrder directly, the list must be
    /// non-empty and the index valid from the very first frame.
    /// </summary>
    void Update()
    {
        // The label reads DRIVE when the garage was opened from free drive and OWNED otherwise,
        // and the button sprite is WhiteSelected.
        if (PlayerPrefs.GetString("CurrentCar") == LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked && RALVENIXGameConstants.comingFromCarUnlockPopUp == false)
        {
            SelectCurrentCar.GetComponentInChildren<Text>(true).text = RALVENIXGameConstants.GarageFromFreeDrive ? "DRIVE" : "OWNED";
            SelectCurrentCar.GetComponent<Image>().sprite = WhiteSelected;
        }
        else
        {
            SelectCurrentCar.GetComponentInChildren<Text>(true).text = RALVENIXGameConstants.GarageFromFreeDrive ? "DRIVE" : "OWNED";
            SelectCurrentCar.GetComponent<Image>().sprite = WhiteSelected;
        }

        // The label shows the one-based position over the total, so index 2 of 10 cars reads 3/10.
        carnumb = RALVENIXGameConstants.Last_Current_Index + 1;
        CarNumber.text = carnumb + "/" + LocalGarageOrder.Count;
        // Read again each frame so that coin changes made while the additive Store scene is open
        // appear here.
        coinBalance.text = ScoreManager.GetCoinBalance().ToString();
        // The five listed larger vehicles get a higher, closer camera spot, and all others use the
        // default. A Lerp factor of 2 * deltaTime covers that share of the remaining distance each
        // frame, about 3.3 percent at 60 fps, which gives an eased glide after switching cars.
        if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName != "FireTruck" && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName != "DumpTruck" && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName != "Bus" && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName != "Tank" && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName != "MonsterTruck")
        {
            Camera.main.transform.localPosition = Vector3.Lerp(Camera.main.transform.localPosition, new Vector3(-1.73f, -0.6f, -10.33f), 2f * Time.deltaTime);
        }
        else
        {
            Camera.main.transform.localPosition= Vector3.Lerp(Camera.main.transform.localPosition, new Vector3(-2.66f, 1.51f, -8.12f), 2f * Time.deltaTime);
        }

        // Finds the spawned car again after a respawn, since the cached reference becomes null
        // once the old car is destroyed.
        if (TempCarForColorPallete == null)
        {
            if (FindObjectOfType<Cars>() != null)
            {
                TempCarForColorPallete = FindObjectOfType<Cars>();
            }
        }

        // With the picker owned, each frame forces the slider panel on, or all color panels off
        // for publicVehicles. Without the picker, only the three bus prefabs are touched, and
        // their four swatch buttons are kept hidden.
        if (TempCarForColorPallete != null)
        {
            string temp_name = TempCarForColorPallete.carName;
            if (temp_name == "Topsy_Turvy_Bus" || temp_name == "Minibird_Bus" || temp_name == "Monster_Bus")
            {
                if (RALVENIXGameConstants.IsColorPickerPurchased)
                {
                    string carName = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName;
                    if (publicVehicles.Contains(carName))
                    {
                        {
                            ColorButtonParent.SetActive(false);
                            ColorSliderPurchase.SetActive(false);
                            ColorSliderParent.SetActive(false);
                        }
                    }
                    else
                    {
                        ColorButtonParent.SetActive(false);
                        ColorSliderPurchase.SetActive(false);
                        ColorSliderParent.SetActive(true);
                    }
                }
                else
                {
                    ColorButton_1.transform.parent.gameObject.SetActive(false);
                    ColorButton_2.transform.parent.gameObject.SetActive(false);
                    ColorButton_3.transform.parent.gameObject.SetActive(false);
                    ColorButton_4.transform.parent.gameObject.SetActive(false);
                    ColorSliderButton.gameObject.SetActive(true);
                }
            }
            else
            {
                if (RALVENIXGameConstants.IsColorPickerPurchased)
                {
                    string carName = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName;
                    if (publicVehicles.Contains(carName))
                    {
                        {
                            ColorButtonParent.SetActive(false);
                            ColorSliderPurchase.SetActive(false);
                            ColorSliderParent.SetActive(false);
                        }
                    }
                    else
                    {
                        ColorButtonParent.SetActive(false);
                        ColorSliderPurchase.SetActive(false);
                        ColorSliderParent.SetActive(true);
                    }
                }
            }
        }
        // Called each frame so that the combo button disappears as soon as the last needed unlock
        // or flag is in place.
        CheckForAllCarPurchase();
    }

    /// <summary>
    /// Steps to the next car in the garage. It advances the index, respawns the car, restores the
    /// swatch glow, then redraws buttons, stats, colors and navigation. It relies on Next being
    /// non-interactable at the last car, which the navigation block here and in Init sets, to keep
    /// the index below Count.
    /// </summary>
    public void _Next()
    {
        RALVENIXGameConstants.Last_Current_Index = RALVENIXGameConstants.Last_Current_Index + 1;


        // The police pack button is hidden on every step; it is not shown again anywhere in this
        // class.
        PoliceCarPackButton.gameObject.SetActive(false);
        Destroy(CurrentVisibleCar);

        // ResetBase runs after the index changes, so the base takes the new car's scale.
        ResetBase();

        carSpawnPoint.position = new Vector3(carSpawnPoint.position.x, 1.5f, carSpawnPoint.position.z);

        CurrentVisibleCar = Instantiate(Resources.Load("CarsPrefab/" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName.ToString()), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;
        CurrentVisibleCar.transform.parent = Camera.main.GetComponent<MouseOrbitImproved>().garageBaseObject;
        // Restores the glow position from this car's saved color choice, using the same 75-unit
        // spacing as Start.
        var temp_currentcolor = PlayerPrefs.GetInt("CurrentColorOf_" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName);

        if (temp_currentcolor == 0)
            buttonGlow.anchoredPosition = new Vector2(-200, buttonGlow.anchoredPosition.y);
        else if (temp_currentcolor == 1)
            buttonGlow.anchoredPosition = new Vector2(-125, buttonGlow.anchoredPosition.y);
        else if (temp_currentcolor == 2)
            buttonGlow.anchoredPosition = new Vector2(-50, buttonGlow.anchoredPosition.y);
        else if (temp_currentcolor == 3)
            buttonGlow.anchoredPosition = new Vector2(25, buttonGlow.anchoredPosition.y);


        if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName == "AecRm1954")
        {
            BaseGarage.currentVehicleType = BaseGarage.vehicleType.bus;
        }
        else
        {
            BaseGarage.currentVehicleType = BaseGarage.vehicleType.car;
        }



        if (RALVENIXGameConstants.Last_Current_Index < LocalGarageOrder.Count)
        {
            // Same exact-combination table of unlock flags as PreInit: level-only, coin-only,
            // IAP-only and coin-plus-IAP, followed by unlocked.
            if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
            {
                CoinsButton.gameObject.SetActive(false);
                SelectCurrentCar.gameObject.SetActive(false);
            }
            else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
            {
                CoinsButton.gameObject.SetActive(true);
                SelectCurrentCar.gameObject.SetActive(false);
                CoinButtonText.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString();
            }
            else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
            {
                CoinsButton.gameObject.SetActive(false);
                SelectCurrentCar.gameObject.SetActive(false);
                string iapName = FindObjectOfType<Cars>().carName + "_IAP";
            }
            else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
            {
                CoinsButton.gameObject.SetActive(true);
                SelectCurrentCar.gameObject.SetActive(false);
                CoinButtonText.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString();
                string iapName = FindObjectOfType<Cars>().carName + "_IAP";

                CoinsButton.GetComponent<RectTransform>().anchoredPosition = CoinButtonPosition;
            }
            else if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
            {
                CoinsButton.gameObject.SetActive(false);
                SelectCurrentCar.gameObject.SetActive(true);
                P31Prefs.setBool("CarIsUnlock_" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName, true);
            }


            // Six bars are lit up to this car's _Health.
            for (int i = 0; i < 6; i++)
            {
                if (i < LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._Health)
                {
                    healthBars[i].GetComponent<Image>().sprite = barON;
                }
                else
                {
                    healthBars[i].GetComponent<Image>().sprite = barOFF;
                }
            }
            CarSpeed.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._Speed.ToString() + "kph";
            SetAverageCoins();
            // publicVehicles lose every color panel. Other cars get the swatch panel with their
            // first four palette colors.
            string temp_name = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName;
            if (publicVehicles.Contains(temp_name))
            {
                ColorButtonParent.SetActive(false);
                ColorSliderPurchase.SetActive(false);
                ColorSliderParent.SetActive(false);
            }
            else
            {
                ColorButtonParent.SetActive(true);

                ColorButton_1.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[0];
                ColorButton_2.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[1];
                ColorButton_3.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[2];
                ColorButton_4.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[3];
            }
        }

        // A forward step from a valid index always lands at 1 or more, so Previous becomes
        // interactable. Reaching Count - 1 also turns Next off.
        if (RALVENIXGameConstants.Last_Current_Index >= LocalGarageOrder.Count - 1)
        {
            NextButton.interactable = false;
            PreviousButton.interactable = true;
        }
        else if (RALVENIXGameConstants.Last_Current_Index > 0)
        {
            PreviousButton.interactable = true;
        }
        else
        {
            NextButton.interactable = true;
        }

        // If the picker is owned, the slider replaces the swatches, except for publicVehicles.
        if (RALVENIXGameConstants.IsColorPickerPurchased)
        {
            string temp_name = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName;
            if (publicVehicles.Contains(temp_name))
            {
                {
                    ColorButtonParent.SetActive(false);
                    ColorSliderPurchase.SetActive(false);
                    ColorSliderParent.SetActive(false);
                }
            }
            else
            {
                ColorButtonParent.SetActive(false);
                ColorSliderPurchase.SetActive(false);
                ColorSliderParent.SetActive(true);
            }
        }
        // Moves the slider to the new car's saved position, which is 0 if none was saved.
        ColorSlider.value = PlayerPrefs.GetFloat(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName + "ColoSliderVal");
    }

    /// <summary>
    /// Steps back one car and mirrors _Next. It relies on Previous being non-interactable at index
    /// 0, which the navigation block below sets, to keep the index from going negative.
    /// </summary>
    public void _Previous()
    {
        RALVENIXGameConstants.Last_Current_Index -= 1;


        PoliceCarPackButton.gameObject.SetActive(false);
        Destroy(CurrentVisibleCar);
        ResetBase();
        carSpawnPoint.position = new Vector3(carSpawnPoint.position.x, 1.5f, carSpawnPoint.position.z);

        CurrentVisibleCar = Instantiate(Resources.Load("CarsPrefab/" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName.ToString()), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;
        CurrentVisibleCar.transform.parent = Camera.main.GetComponent<MouseOrbitImproved>().garageBaseObject;

        var temp_currentcolor = PlayerPrefs.GetInt("CurrentColorOf_" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName);

        if (temp_currentcolor == 0)
            buttonGlow.anchoredPosition = new Vector2(-200, buttonGlow.anchoredPosition.y);
        else if (temp_currentcolor == 1)
            buttonGlow.anchoredPosition = new Vector2(-125, buttonGlow.anchoredPosition.y);
        else if (temp_currentcolor == 2)
            buttonGlow.anchoredPosition = new Vector2(-50, buttonGlow.anchoredPosition.y);
        else if (temp_currentcolor == 3)
            buttonGlow.anchoredPosition = new Vector2(25, buttonGlow.anchoredPosition.y);

        if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName == "AecRm1954")
        {
            BaseGarage.currentVehicleType = BaseGarage.vehicleType.bus;
        }
        else
        {
            BaseGarage.currentVehicleType = BaseGarage.vehicleType.car;
        }


        // Same exact-combination table of unlock flags as _Next and PreInit.
        if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(false);
            SelectCurrentCar.gameObject.SetActive(false);
        }
        else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(true);
            SelectCurrentCar.gameObject.SetActive(false);
            CoinButtonText.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString();
        }
        else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(false);
            SelectCurrentCar.gameObject.SetActive(false);
            string iapName = FindObjectOfType<Cars>().carName + "_IAP";
        }
        else if (!LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByLevel && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && !LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(true);
            SelectCurrentCar.gameObject.SetActive(false);
            CoinButtonText.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue.ToString();
            string iapName = FindObjectOfType<Cars>().carName + "_IAP";

            CoinsButton.GetComponent<RectTransform>().anchoredPosition = CoinButtonPosition;
        }
        else if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IsCarUnlocked)
        {
            CoinsButton.gameObject.SetActive(false);
            SelectCurrentCar.gameObject.SetActive(true);
            P31Prefs.setBool("CarIsUnlock_" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName, true);
        }
        // The bounds check guards only the stats and swatch block. Every line above has already
        // indexed the list with this index.
        if (RALVENIXGameConstants.Last_Current_Index >= 0 && RALVENIXGameConstants.Last_Current_Index < LocalGarageOrder.Count)
        {
            for (int i = 0; i < 6; i++)
            {
                if (i < LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._Health)
                {
                    healthBars[i].GetComponent<Image>().sprite = barON;
                }
                else
                {
                    healthBars[i].GetComponent<Image>().sprite = barOFF;
                }
            }
            CarSpeed.text = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._Speed.ToString() + "kph";
            SetAverageCoins();
            string temp_name = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName;
            if (publicVehicles.Contains(temp_name))
            {
                ColorButtonParent.SetActive(false);
                ColorSliderPurchase.SetActive(false);
                ColorSliderParent.SetActive(false);
            }
            else
            {
                ColorButtonParent.SetActive(true);

                ColorButton_1.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[0];
                ColorButton_2.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[1];
                ColorButton_3.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[2];
                ColorButton_4.GetComponent<Image>().color = LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._PalleteColor[3];
            }
        }

        // Landing on index 0 turns Previous off, and any other index turns Next back on.
        if (RALVENIXGameConstants.Last_Current_Index == 0)
        {
            PreviousButton.interactable = false;
            NextButton.interactable = true;
        }
        else if (RALVENIXGameConstants.Last_Current_Index > 0)
        {
            NextButton.interactable = true;
        }
        else
        {
            PreviousButton.interactable = true;
        }

        if (RALVENIXGameConstants.IsColorPickerPurchased)
        {
            ColorButtonParent.SetActive(false);
            ColorSliderPurchase.SetActive(false);
            ColorSliderParent.SetActive(true);
        }
        ColorSlider.value = PlayerPrefs.GetFloat(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName + "ColoSliderVal");
    }

    /// <summary>
    /// Buys the current car through a non-consumable IAP when the device has a connection and the
    /// car has an IAP route and a product id. On success the car is saved as unlocked and as
    /// CurrentCar, and ReInit redraws the garage. Without a connection an Android alert appears.
    /// With a connection but no IAP route, only the analytics event fires.
    /// </summary>
    public void IAPPurchaseButton()
    {
        GAHelper.LogRichEvent("Get Car " + RALVENIXGameConstants.Last_Current_Index, new string[0]);


        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByIAP && LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IAP_id != null)
            {
                // The callback reads Last_Current_Index when it completes, not when the purchase
                // started, so it acts on whichever car is shown at that moment.
                IAP.purchaseNonconsumableProduct(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._IAP_id, (didSucceed, error) =>
                {
                    // A failed purchase only logs the error and leaves every unlock and the
                    // current car unchanged.
                    if (!didSucceed) //if not possible to purchase via IAP
                    {
                        Debug.Log("purchase error: " + error);
                        return; //Stop the rest of the method from executing
                    }

                    P31Prefs.setBool("CarIsUnlock_" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName, true);
                    // The bought car also becomes the current car, which Update and a later Start
                    // read back by name.
                    PlayerPrefs.SetString("CurrentCar", LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName);
                    PlayerPrefs.Save();

                    string car_name = RALVENIXGameConstants.GetCarName(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName);
                    GAHelper.LogRichEvent("Buy Car " + car_name, new string[0]);

                    StartCoroutine(ReInit());
                });
            }
        }
        else
        {
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
        }
    }

    /// <summary>
    /// Logs analytics for the purchase attempt. For a car that can be bought with coins, enough
    /// balance deducts CoinValue, saves the car as unlocked and current, grants achievements and
    /// runs ReInit; too little balance shows CarLockedPopUp. A car without _UnlockByCoin gets only
    /// the analytics.
    /// </summary>
    public void CoinPurchaseButton()
    {
        GAHelper.LogEvent("car", "get", "get");
        GAHelper.LogEvent("car", "car_name", LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName);
        GAHelper.LogEvent("car", "chapter_name", RALVENIXGameConstants.GameMode == "FreeDrive" ? "fd" : "pm");
        GAHelper.LogEvent("car", "level", RALVENIXGameConstants.startLevelNo);

        // Only one source is logged. Level select wins over level end, then free drive, and
        // anything else counts as chapter select.
        if (RALVENIXGameConstants.GarageFromLevelSelect)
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
            GAHelper.LogEvent("car", "source", "Chapter Select");
        }

        GAHelper.LogEvent("car", "session", RALVENIXGameConstants.SessionCounter);
        GAHelper.LogEvent("car", "coin_used", LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue);
        GAHelper.LogEvent("car", "gameplays", RALVENIXGameConstants.gamesCompleted);

        if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._UnlockByCoin)
        {
            Debug.Log("coin blanc :" + PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_COINBALANCE) + "current coins : " + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue);
            // A balance equal to the price is enough, so 500 coins buy a 500-coin car and leave 0.
            if (ScoreManager.GetCoinBalance() >= LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue)
            {
                // The user property records the one-based garage position, so index 4 is sent as
                // "5".
                GAHelper.UserProperty("unlock_car", (RALVENIXGameConstants.Last_Current_Index+1).ToString());
                GAHelper.LogEvent("car", "buy", "buy");
                // The new balance is the stored KEY_COINBALANCE value minus CoinValue, written
                // back through P31Prefs.
                P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_COINBALANCE) - LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue);
                P31Prefs.setBool("CarIsUnlock_" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName, true);
                PlayerPrefs.SetString("CurrentCar", LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName);
                PlayerPrefs.Save();
                coinBalance.text = ScoreManager.GetCoinBalance().ToString();

                // Buying the car named Taxi also unlocks the Ach_LicensedDriver achievement.
                if (LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName == "Taxi")
                {
                    GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_LicensedDriver);
                }

                GAHelper.LogEvent("spend_virtual_currency", "item_name", "vehicles");
                GAHelper.LogEvent("spend_virtual_currency", "virtual_currency_name", "coins");
                GAHelper.LogEvent("spend_virtual_currency", "value", LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index].CoinValue);
                GAHelper.LogEvent("car", "unlock", "unlock");


                // The collector achievement needs every car's CarIsUnlock_ key set, and the first
                // locked car breaks out with false. Unlike CheckForAllCarPurchase, NoAdsPurchased
                // plays no part here.
                bool IsAllCarsPurchased = false;

                for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
                {
                    if (P31Prefs.getBool("CarIsUnlock_" + LocalGarageOrder[i]._CarName) == false)
                    {
                        IsAllCarsPurchased = false;
                        break;
                    }
                    else
                    {
                        IsAllCarsPurchased = true;
                    }
                }

                if (IsAllCarsPurchased)
                {
                    GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_CrazyCollector);
                }
                // ReInit rebuilds the list so that the just-bought car shows as unlocked, with the
                // Select button.
                StartCoroutine(ReInit());
            }
            else
            {
                // Records where the shortfall happened and for which car before showing the popup.
                GAHelper.LogEvent("not_enough_coins", "source", "garage");
                GAHelper.LogEvent("not_enough_coins", "chapter_name", RALVENIXGameConstants.GarageFromFreeDrive ? "fd" : "pm");
                GAHelper.LogEvent("not_enough_coins", "car_name", LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName);

                CarLockedPopUp.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Closes the not-enough-coins car popup without opening the store.
    /// </summary>
    public void LaterCar()
    {
        GAHelper.LogEvent("not_enough_coins", "later_close", 1);
        CarLockedPopUp.SetActive(false);
    }

    /// <summary>
    /// Closes the car popup and opens the store at panel 1.
    /// </summary>
    public void CarPopUpStore()
    {
        GAHelper.LogEvent("not_enough_coins", "buy_coins", 1);
        CarLockedPopUp.SetActive(false);
        OpenStore(1);
    }


    /// <summary>
    /// Closes the not-enough-coins popup for the color picker and leaves the garage as it is.
    /// </summary>
    public void LaterColorSlider()
    {
        NotEnoughCoinsSlider.SetActive(false);
    }

    /// <summary>
    /// Same as CarPopUpStore, but for the color picker's not-enough-coins popup.
    /// </summary>
    public void ColorSliderStore()
    {
        NotEnoughCoinsSlider.SetActive(false);
        OpenStore(1);
    }

    /// <summary>
    /// From free drive, saves the shown car as CurrentCar and queues the free-drive scenes,
    /// resetting the city day to 1. Otherwise it goes back to the level or chapter select that
    /// matches GameMode, with the game state set to level select.
    /// </summary>
    public void SelectCar()
    {
        GAHelper.LogEvent("car", "select", 1);

        if (RALVENIXGameConstants.GarageFromFreeDrive)
        {
            // The name is taken from the spawned prefab's Cars component.
            PlayerPrefs.SetString("CurrentCar", FindObjectOfType<Cars>().carName);
            PlayerPrefs.Save();

            GAHelper.LogEvent("start_level", "chapter_name", "fd");
            GAHelper.LogEvent("start_level", "opening_coin_balance", ScoreManager.GetCoinBalance());
            GAHelper.LogEvent("start_level", "source", "freedrive_garage");

            GAHelper.LogEvent("game_flow", "chapter_name", "fd");
            GAHelper.LogEvent("game_flow", "car_state", "unlocked");
            GAHelper.LogEvent("game_flow", "car_name", RALVENIXGameConstants.CurrentCar);

            // Loading is requested additively first. City is then requested as the new single
            // scene, with the free-drive level and StarSpawn added on top of it.
            SceneManager.LoadScene("Loading", UnityEngine.SceneManagement.LoadSceneMode.Additive);
            RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
            RALVENIXGameConstants.FreeDriveCurrentCityDay = 1;

            SceneManager.LoadScene("City");
            SceneManager.LoadScene("Level_0_Freedrive", UnityEngine.SceneManagement.LoadSceneMode.Additive);
            SceneManager.LoadScene("StarSpawn", UnityEngine.SceneManagement.LoadSceneMode.Additive);
        }
        else
        {
            RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;

            // License goes to LevelSelectLicenseTest, Academy goes to LevelSelect, and any other
            // mode goes to ChapterSelect.
            if (RALVENIXGameConstants.GameMode == "License")
                SceneManager.LoadScene("LevelSelectLicenseTest");
            else if (RALVENIXGameConstants.GameMode == "Academy")
                SceneManager.LoadScene("LevelSelect");
            else
                SceneManager.LoadScene("ChapterSelect");
        }
    }

    /// <summary>
    /// Opens the Deals scene with Deals.LastOpenPack set to 3. It stores the current index and sets
    /// DealsFromGarage so that Start brings this car back on return.
    /// </summary>
    public void OpenPoliceCarPack()
    {
        Deals.LastOpenPack = 3;
        CarNumberFromGarageToDeals = RALVENIXGameConstants.Last_Current_Index;
        DealsFromGarage = true;
        SceneManager.LoadScene("Deals");
    }

    /// <summary>
    /// Turns the slider value into a color on a fixed ramp, then applies and saves it, but only
    /// while the slider panel is active in the hierarchy. Each whole-number span blends two
    /// channels linearly: 0 to 1 red to green, 1 to 2 green to blue, 2 to 3 blue to red, 3 to 4 red
    /// to black, and above 4 a grey that rises with the value.
    /// </summary>
    public void ColorSliderValueChange()
    {
        if (ColorSliderParent.activeInHierarchy)
        {
            // A value of 0.3 gives r 0.7, g 0.3, b 0. A value of exactly 1 falls in this span and
            // gives pure green.
            if (ColorSlider.value >= 0 && ColorSlider.value <= 1)
            {
                ColorFromSlider.r = 1 - ColorSlider.value;
                ColorFromSlider.g = ColorSlider.value;
                ColorFromSlider.b = 0;
                SliderColorApplication(ColorFromSlider);
            }
            else if (ColorSlider.value > 1 && ColorSlider.value <= 2)
            {
                // t is the position inside the span, so 1.25 gives t 0.25, which means r 0, g 0.75
                // and b 0.25.
                float t = (ColorSlider.value - 1) / (2 - 1);
                ColorFromSlider.g = 1 - t;
                ColorFromSlider.b = t;
                ColorFromSlider.r = 0;
                SliderColorApplication(ColorFromSlider);
            }
            else if (ColorSlider.value > 2 && ColorSlider.value <= 3)
            {
                // At 2.5, t is 0.5, so blue and red are each 0.5, a purple.
                float t = (ColorSlider.value - 2) / (3 - 2);
                ColorFromSlider.g = 0;
                ColorFromSlider.b = 1 - t;
                ColorFromSlider.r = t;
                SliderColorApplication(ColorFromSlider);
            }
            else if (ColorSlider.value > 3 && ColorSlider.value <= 4)
            {
                // Red fades to black across this span, so 3.75 leaves r at 0.25.
                float t = (ColorSlider.value - 3) / (4 - 3);
                ColorFromSlider.g = 0;
                ColorFromSlider.b = 0;
                ColorFromSlider.r = 1 - t;
                SliderColorApplication(ColorFromSlider);
            }
            else if (ColorSlider.value > 4)
            {
                // t grows by one per unit above 4, so 4.5 sets all three channels to 0.5, a mid
                // grey.
                float t = (ColorSlider.value - 4) / (4 - 3);
                ColorFromSlider.g = t;
                ColorFromSlider.b = t;
                ColorFromSlider.r = t;
                SliderColorApplication(ColorFromSlider);
            }

            // The raw slider value is saved per car under the <_CarName>ColoSliderVal key, which
            // Start, _Next, _Previous and PreInit read back.
            PlayerPrefs.SetFloat(LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName + "ColoSliderVal", ColorSlider.value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Same ramp, driven by DemoSlider. The result is shown on the car through
    /// Demo_SliderColorApplication, and nothing is saved.
    /// </summary>
    public void Demo_ColorSliderValueChange()
    {
        if (DemoSlider.value >= 0 && DemoSlider.value <= 1)
        {
            DemoColorFromSlider.r = 1 - DemoSlider.value;
            DemoColorFromSlider.g = DemoSlider.value;
            DemoColorFromSlider.b = 0;
            Demo_SliderColorApplication(DemoColorFromSlider);
        }
        else if (DemoSlider.value > 1 && DemoSlider.value <= 2)
        {
            float t = (DemoSlider.value - 1) / (2 - 1);
            DemoColorFromSlider.g = 1 - t;
            DemoColorFromSlider.b = t;
            DemoColorFromSlider.r = 0;
            Demo_SliderColorApplication(DemoColorFromSlider);
        }
        else if (DemoSlider.value > 2 && DemoSlider.value <= 3)
        {
            float t = (DemoSlider.value - 2) / (3 - 2);
            DemoColorFromSlider.g = 0;
            DemoColorFromSlider.b = 1 - t;
            DemoColorFromSlider.r = t;
            Demo_SliderColorApplication(DemoColorFromSlider);
        }
        else if (DemoSlider.value > 3 && DemoSlider.value <= 4)
        {
            float t = (DemoSlider.value - 3) / (4 - 3);
            DemoColorFromSlider.g = 0;
            DemoColorFromSlider.b = 0;
            DemoColorFromSlider.r = 1 - t;
            Demo_SliderColorApplication(DemoColorFromSlider);
        }
        else if (DemoSlider.value > 4)
        {
            float t = (DemoSlider.value - 4) / (4 - 3);
            DemoColorFromSlider.g = t;
            DemoColorFromSlider.b = t;
            DemoColorFromSlider.r = t;
            Demo_SliderColorApplication(DemoColorFromSlider);
        }
    }

    /// <summary>
    /// Handles a tap on a color swatch. MatNo 0 to 3 moves the glow, switches the car to that
    /// material and saves the choice. MatNo 4 opens the picker purchase panel if the picker is not
    /// owned, or just saves 4 as the choice if it is. Analytics report MatNo + 1, so swatch 0 logs
    /// 1.
    /// </summary>
    public void ColorButton_MultipleColor_func(int MatNo)
    {
        if (MatNo == 0)
            buttonGlow.anchoredPosition = new Vector2(-200, buttonGlow.anchoredPosition.y);
        else if (MatNo == 1)
            buttonGlow.anchoredPosition = new Vector2(-125, buttonGlow.anchoredPosition.y);
        else if (MatNo == 2)
            buttonGlow.anchoredPosition = new Vector2(-50, buttonGlow.anchoredPosition.y);
        else if (MatNo == 3)
            buttonGlow.anchoredPosition = new Vector2(25, buttonGlow.anchoredPosition.y);


        if (MatNo != 4)
        {
            // SwitchColor takes the same 0-to-3 index that is saved under the CurrentColorOf_ key,
            // so a respawn can restore the same material.
            FindObjectOfType<Cars>().SwitchColor(MatNo);
            PlayerPrefs.SetInt("CurrentColorOf_" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName, MatNo);
            PlayerPrefs.Save();
        }
        else
        {
            if (!RALVENIXGameConstants.IsColorPickerPurchased)
            {
                ColorButtonParent.SetActive(false);
                ColorSliderPurchase.SetActive(true);
            }
            else
            {
                PlayerPrefs.SetInt("CurrentColorOf_" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName, MatNo);
                PlayerPrefs.Save();
            }
        }
        GAHelper.LogEvent("color", "color_number", MatNo + 1);
        GAHelper.LogEvent("color", "car_name", LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName);
    }

    public void CloseSlider()
    {
        ColorSliderParent.SetActive(false);
        ColorButtonParent.SetActive(true);
    }

    /// <summary>
    /// Writes the slider color into material 4 of the spawned car, switches to it, and saves choice
    /// 4 plus the r, g and b values under ColorCodeOf5thMat_ keys for the car name. The parameter
    /// is overwritten with the ColorFromSlider field first, so that field, not the argument,
    /// decides the color. It does nothing when no Cars object exists.
    /// </summary>
    public void SliderColorApplication(Color SliderVal)
    {
        SliderVal = ColorFromSlider;
        if (FindObjectOfType<Cars>() != null)
        {

            FindObjectOfType<Cars>().myMaterials[4].color = SliderVal;
            FindObjectOfType<Cars>().SwitchColor(4);

            string myCarName = FindObjectOfType<Cars>().carName;

            print("Car name " + myCarName);

            PlayerPrefs.SetInt("CurrentColorOf_" + FindObjectOfType<Cars>().carName, 4);

            PlayerPrefs.SetFloat("ColorCodeOf5thMat_red_" + myCarName, SliderVal.r);
            PlayerPrefs.SetFloat("ColorCodeOf5thMat_green_" + myCarName, SliderVal.g);
            PlayerPrefs.SetFloat("ColorCodeOf5thMat_blue_" + myCarName, SliderVal.b);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Previews DemoColorFromSlider on material 4 of the spawned car, whatever argument is passed,
    /// and saves nothing.
    /// </summary>
    public void Demo_SliderColorApplication(Color DemoSliderVal)
    {
        DemoSliderVal = DemoColorFromSlider;
        if(FindObjectOfType<Cars>() != null)
        {
            FindObjectOfType<Cars>().myMaterials[4].color = DemoSliderVal;
            FindObjectOfType<Cars>().SwitchColor(4);
        }
    }

    /// <summary>
    /// Leaves the garage for the screen it came from and clears the source flags it used. Level
    /// select goes back to the mode's level select. Level end or the interim screen goes to the
    /// mode's level select, or to chapter select for other modes. Any other source goes to chapter
    /// select.
    /// </summary>
    public void BackToChapterSelectButton()
    {
        RALVENIXGameConstants.comingFromCarUnlockPopUp = false;
        if (RALVENIXGameConstants.GarageFromLevelSelect)
        {
            RALVENIXGameConstants.GarageFromLevelSelect = false;
            RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
            if (RALVENIXGameConstants.GameMode == "License")
                SceneManager.LoadScene("LevelSelectLicenseTest");
            else if (RALVENIXGameConstants.GameMode == "Academy")
                SceneManager.LoadScene("LevelSelect");
            else
                SceneManager.LoadScene("ChapterSelect");
        }
        else if (RALVENIXGameConstants.GarageFromLevelEnd || RALVENIXGameConstants.GarageFromInterimScreen)
        {
            RALVENIXGameConstants.GarageFromLevelEnd = false;
            RALVENIXGameConstants.GarageFromInterimScreen = false;
            RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
            if (RALVENIXGameConstants.GameMode == "License")
                SceneManager.LoadScene("LevelSelectLicenseTest");
            else if (RALVENIXGameConstants.GameMode == "Academy")
                SceneManager.LoadScene("LevelSelect");
            else
            {
                RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
                SceneManager.LoadScene("ChapterSelect");
            }
        }
        else
        {
            RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
            SceneManager.LoadScene("ChapterSelect");
        }
    }

    /// <summary>
    /// Closes the picker offer, shows the swatches again and returns the car to its saved color
    /// choice, which is 0 if none was saved.
    /// </summary>
    public void CloseSliderPurchaseButton()
    {
        ColorButtonParent.SetActive(true);
        ColorSliderPurchase.SetActive(false);
        int currentColor = PlayerPrefs.GetInt("CurrentColorOf_" + LocalGarageOrder[RALVENIXGameConstants.Last_Current_Index]._CarName);
        Debug.Log("Color code : " + currentColor);
        FindObjectOfType<Cars>().SwitchColor(currentColor);
    }
    /// <summary>
    /// Buys the color picker with coins when the balance is at least colorsliderunlock_coins. It
    /// shows the slider, marks the picker owned, applies the slider color and deducts the price.
    /// Otherwise it shows NotEnoughCoinsSlider.
    /// </summary>
    public void ColorSliderPurchaseButton()
    {
        if (ScoreManager.GetCoinBalance() >= RALVENIXGameConstants.colorsliderunlock_coins)
        {
            ColorSliderPurchase.SetActive(false);
            ColorButtonParent.SetActive(false);
            ColorSliderParent.SetActive(true);

            RALVENIXGameConstants.IsColorPickerPurchased = true;

            Color temp = new Color(1, 0, 0, 1);
            SliderColorApplication(temp);

            // The price is taken from the balance read through ScoreManager, and the result is
            // written back under KEY_COINBALANCE.
            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - RALVENIXGameConstants.colorsliderunlock_coins);
            PlayerPrefs.Save();
            coinBalance.text = ScoreManager.GetCoinBalance().ToString();
        }
        else
        {
            NotEnoughCoinsSlider.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the store on the given panel. Store loads additively, so the garage stays loaded
    /// underneath it and Update keeps the coin label current while the store is open.
    /// </summary>
    public void OpenStore(int num)
    {
        GAHelper.LogEvent("open_store", "source", "garage");
        GAHelper.LogRichEvent("Open Store", new string[0]);
        RALVENIXGameConstants.gameState = GameStates.STORE;
        Store.storePanelActiveNum = num;

        SceneManager.LoadScene("Store", UnityEngine.SceneManagement.LoadSceneMode.Additive);
    }

    /// <summary>
    /// Buys the combo product when the device is online. Success sets ComboPurchased and
    /// NoAdsPurchased, unlocks every car in prefs and in CarProperties, grants the collector
    /// achievement, runs ReInit and hides the combo button. A failed purchase logs the error and
    /// returns before any of these changes.
    /// </summary>
    public void IAP_Combo()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GAHelper.LogEvent("iap", "get", string.Empty);

            GAHelper.LogEvent("iap", "iap_name", "Rob/Loot");

            GAHelper.LogEvent("iap", "session", RALVENIXGameConstants.SessionCounter);
            // Days since install are truncated to a whole number for the event.
            GAHelper.LogEvent("iap", "days_since_install", (int)DateMaster.instance.returnDays());
            // GameManager may not exist in the garage scene, so chapter and level are logged only
            // when it does.
            if (GameManager.gameManager != null)
            {
                GAHelper.LogEvent("iap", "chapter_name", GameManager.gameManager.isFreeMode ? "fd" : "pm");
                GAHelper.LogEvent("iap", "level", GameManager.gameManager.thisLevelNumber);
            }
            GAHelper.LogEvent("iap", "gameplays", RALVENIXGameConstants.gamesCompleted);

            IAP.purchaseNonconsumableProduct("com.ralnovan.ctd.combo", (didSucceed, error) =>
            {
                Debug.Log("Purchasing: com.ralnovan.ctd.combo");
                if (!didSucceed)
                {
                    if (error != string.Empty || string.IsNullOrEmpty(error))
                    {
                        Debug.Log("Purchase Error: " + error);
                        return;
                    }


                }

                GAHelper.LogEvent("iap", "buy", string.Empty);
                RALVENIXGameConstants.ComboPurchased = true;
                RALVENIXGameConstants.NoAdsPurchased = true;
                // Each car's key is saved right away, so every unlock written before an
                // interruption is already stored.
                for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
                {
                    P31Prefs.setBool("CarIsUnlock_" + LocalGarageOrder[i]._CarName, true);
                    PlayerPrefs.Save();
                    CarProperties._instance.Cars[i]._IsCarUnlocked = true;
                    CarProperties._instance.Cars[i]._UnlockByCoin = false;
                    CarProperties._instance.Cars[i]._UnlockByIAP = false;
                    CarProperties._instance.Cars[i]._UnlockByLevel = false;
                }

                GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_CrazyCollector);
                StartCoroutine(ReInit());
                ComboButton.SetActive(false);
            });
        }
        else
        {
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
        }
    }

    /// <summary>
    /// Opens the Deals scene and stores the current index, so that Start shows the same car when
    /// the garage loads again.
    /// </summary>
    public void OpenDeals()
    {
        CarNumberFromGarageToDeals = RALVENIXGameConstants.Last_Current_Index;
        DealsFromGarage = true;
        SceneManager.LoadScene("Deals");
    }
}
