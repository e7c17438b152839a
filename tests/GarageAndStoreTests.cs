/*
 * Drives the garage, deals and store screens through player commands and checks their labels,
 * button states and saved preferences. Each test boots a fresh game through GameTest, either
 * offline with Boot() or through Online(), which starts an in-process GameServer on the bundled
 * data folder and boots against it. OpenGarage walks from the title screen through the License map
 * into the Garage scene, so it only works right after a boot. The static helpers read game state
 * directly: the garage instance, a named UI label, the coin balance and a car's unlock flag.
 * Dispose stops any server before the base cleanup clears the environment variables and the data
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The garage (browse, buy with coins or money, paint, select, leave), the deals screens
/// and the store overlay.
/// </summary>
public class GarageAndStoreTests : GameTest, IDisposable
{
	/// <summary>
	/// Set only by Online; it stays null in offline tests, which is why Dispose uses ?. on it.
	/// </summary>
	GameServer server;

	/// <summary>
	/// The server is started before Boot because Boot takes the address that server.Start()
	/// returns, and a non-null server also sets GAME_ONLINE to 1.
	/// </summary>
	void Online()
	{
		server = new GameServer(Path.Combine(AppContext.BaseDirectory, "data"));
		Boot(server.Start());
	}

	void OpenGarage()
	{
		// Title tap, License chapter tile, then the map's garage button; the assertion stops the
		// test at once if this path no longer reaches the Garage scene.
		Run("tap Intro.TapToContinue", "tap ChapterSelect.OpenChapter License", "tap LevelSelect.GarageBtn");
		Assert.True(SceneLoaded("Garage"));
	}

	static BaseGarage Garage => BaseGarage._inst;
	/// <summary>
	/// GameObject.Find only finds active objects, so an inactive or renamed label fails here with a
	/// NullReferenceException rather than an assertion message.
	/// </summary>
	static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
	static int Coins => ScoreManager.GetCoinBalance();
	/// <summary>
	/// The unlock flag is the P31Prefs bool under "CarIsUnlock_" plus the car name, for example
	/// "CarIsUnlock_Taxi".
	/// </summary>
	static bool Unlocked(string car) => P31Prefs.getBool("CarIsUnlock_" + car);

	/// <summary>
	/// The class lists IDisposable again, so this new Dispose is the one xUnit reaches through the
	/// interface; it stops the server first and then runs the base cleanup.
	/// </summary>
	public new void Dispose()
	{
		server?.Stop();
		base.Dispose();
	}

	[Fact]
	public void BrowseCarsFromTheCurrentCarInGarageOrder()
	{
		Boot();
		// Setting CurrentCar before opening makes the garage start on CopCar, third in garage
		// order, hence "3/30" instead of "1/30".
		PlayerPrefs.SetString("CurrentCar", "CopCar");
		OpenGarage();
		Assert.Equal("3/30", Text("CarNumber"));
		Assert.Equal("90kph", Text("CarSpeed"));
		// Counts the health bar images that show the barON sprite; CopCar fills four of them.
		Assert.Equal(4, Garage.healthBars.Count(b => b.GetComponent<Image>().sprite == Garage.barON));
		Assert.Equal("CopCar", UnityEngine.Object.FindObjectOfType<Cars>().carName);
		// Locked coin car: the coins button with the price.
		Assert.True(Garage.CoinsButton.gameObject.activeSelf);
		Assert.False(Garage.SelectCurrentCar.gameObject.activeSelf);
		Assert.Equal("1000", Text("CoinButtonText"));

		// Next moves one place in garage order, from 3 to 4, the FireTruck.
		Run("tap BaseGarage._Next");
		Assert.Equal("4/30", Text("CarNumber"));
		Assert.Equal("FireTruck", UnityEngine.Object.FindObjectOfType<Cars>().carName);
		Assert.Equal(RALVENIXGameConstants.FireAverageCoins.ToString(), Text("averageCoins"));

		// Three Previous taps take 4 back to 1, the Sedan, which the fresh save already owns.
		Run("tap BaseGarage._Previous", "tap BaseGarage._Previous", "tap BaseGarage._Previous");
		// Sedan, owned: select, no price, and no way further back.
		Assert.Equal("1/30", Text("CarNumber"));
		Assert.True(Garage.SelectCurrentCar.gameObject.activeSelf);
		Assert.False(Garage.CoinsButton.gameObject.activeSelf);
		// "show" prints the screen's controls; at the first car the Previous button is listed as
		// disabled.
		Assert.Contains("button PreviousButton: disabled", Run("show"));

		// Nine Next taps from 1 land on 10, the Tank.
		for (int i = 0; i < 9; i++) Run("tap BaseGarage._Next");
		// Tank (real money): neither coins nor select.
		Assert.Equal("10/30", Text("CarNumber"));
		Assert.False(Garage.CoinsButton.gameObject.activeSelf || Garage.SelectCurrentCar.gameObject.activeSelf);
		// Two more taps reach 12, CuteCar.
		Run("tap BaseGarage._Next", "tap BaseGarage._Next");
		// CuteCar (level unlock): neither either.
		Assert.Equal("CuteCar", UnityEngine.Object.FindObjectOfType<Cars>().carName);
		Assert.False(Garage.CoinsButton.gameObject.activeSelf || Garage.SelectCurrentCar.gameObject.activeSelf);
		// Eighteen taps from 12 reach 30, the end of the list.
		for (int i = 0; i < 18; i++) Run("tap BaseGarage._Next");
		// Monster_Bus, the last car, sold in the deals only: neither coins nor select.
		Assert.Equal("30/30", Text("CarNumber"));
		Assert.Equal("Monster_Bus", UnityEngine.Object.FindObjectOfType<Cars>().carName);
		// At the last car the Next button is no longer interactable as well.
		Assert.False(Garage.CoinsButton.gameObject.activeSelf || Garage.SelectCurrentCar.gameObject.activeSelf || Garage.NextButton.interactable);
	}

	[Fact]
	public void BuyCarWithCoinsOrMeetTheLockedPopup()
	{
		Online();
		// With 500 coins the Taxi purchase leaves exactly 0, so the price matches the balance and
		// the purchase also makes the Taxi the current car.
		P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, 500);
		OpenGarage();
		Run("tap BaseGarage._Next", "tap BaseGarage.CoinPurchaseButton");
		Assert.Equal(0, Coins);
		Assert.True(Unlocked("Taxi"));
		Assert.Equal("Taxi", PlayerPrefs.GetString("CurrentCar"));
		// The achievement is recorded because Online() boots signed in to game services;
		// ServicesTests shows unlocks are dropped when signed out.
		Assert.Contains(RALVENIXGameConstants.Ach_LicensedDriver, PlayGameServices.Achievements);
		Assert.True(Garage.SelectCurrentCar.gameObject.activeSelf);
		Assert.False(Garage.CarLockedPopUp.activeSelf);

		// Too few coins for the CopCar: the popup; later closes it, the store button opens the store.
		Run("tap BaseGarage._Next", "tap BaseGarage.CoinPurchaseButton");
		Assert.True(Garage.CarLockedPopUp.activeSelf);
		Assert.False(Unlocked("CopCar"));
		Run("tap BaseGarage.LaterCar");
		Assert.False(Garage.CarLockedPopUp.activeSelf);
		// The purchase button shows the popup again; its store button closes it and loads the
		// Store scene.
		Run("tap BaseGarage.CoinPurchaseButton", "tap BaseGarage.CarPopUpStore");
		Assert.False(Garage.CarLockedPopUp.activeSelf);
		Assert.True(SceneLoaded("Store"));
		Assert.True(RALVENIXGameConstants.isStoreLoaded);
		// storePanelActiveNum records which store panel the popup opened, here 1.
		Assert.Equal(1, Store.storePanelActiveNum);
	}

	[Fact]
	public void RealMoneyNeedsInternet()
	{
		Boot();
		OpenGarage();
		// Nine Next taps from the Sedan reach the Tank, a real-money car at 10/30.
		for (int i = 0; i < 9; i++) Run("tap BaseGarage._Next");
		Run("tap BaseGarage.IAPPurchaseButton", "tap BaseGarage.IAP_Combo");
		// Boot() without a server sets GAME_ONLINE to 0, so the car purchase and the combo
		// purchase each raise one NO INTERNET alert, two in all.
		Assert.Equal(2, EtceteraAndroid.Alerts.Count(a => a.StartsWith("NO INTERNET")));
		Assert.False(Unlocked("Tank"));
		Assert.False(RALVENIXGameConstants.ComboPurchased);
	}

	[Fact]
	public void RealMoneyUnlocksOnlyWhenPaid()
	{
		Online();
		OpenGarage();
		for (int i = 0; i < 9; i++) Run("tap BaseGarage._Next");
		// Online, but IAP.TestPurchasesSucceed is not yet set, so both purchases fail and the
		// combo button stays on screen.
		Run("tap BaseGarage.IAPPurchaseButton", "tap BaseGarage.IAP_Combo");
		Assert.False(Unlocked("Tank"));
		Assert.False(RALVENIXGameConstants.ComboPurchased || RALVENIXGameConstants.NoAdsPurchased);
		Assert.True(Garage.ComboButton.activeSelf);

		// From here billing reports success, so the same two buttons complete their purchases.
		IAP.TestPurchasesSucceed = true;
		Run("tap BaseGarage.IAPPurchaseButton");
		Assert.True(Unlocked("Tank"));
		Assert.Equal("Tank", PlayerPrefs.GetString("CurrentCar"));
		// Buying one car leaves the others locked; the Limo is checked as one of them.
		Assert.False(Unlocked("Limo"));
		Run("tap BaseGarage.IAP_Combo");
		Assert.True(RALVENIXGameConstants.ComboPurchased && RALVENIXGameConstants.NoAdsPurchased);
		// The combo unlocks every car in CarProperties, sets the no-ads flag and hides its own
		// button.
		Assert.True(CarProperties._instance.Cars.All(c => Unlocked(c._CarName)));
		Assert.False(Garage.ComboButton.activeSelf);
	}

	[Fact]
	public void PaintCarWithPaletteAndBoughtSlider()
	{
		Boot();
		OpenGarage();
		// Palette index 2 is stored as the Sedan's colour and myMaterials[2]'s colour is copied to
		// the body's first material.
		Run("tap BaseGarage.ColorButton_MultipleColor_func 2");
		Cars car = UnityEngine.Object.FindObjectOfType<Cars>();
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentColorOf_Sedan"));
		Assert.Equal(car.myMaterials[2].color, car.body.materials[0].color);

		// The picker is not bought and coins are short: its own popup.
		Run("tap BaseGarage.ColorButton_MultipleColor_func 4");
		// Index 4 is the slider slot; while the picker is not bought it opens the purchase popup
		// instead of painting.
		Assert.True(Garage.ColorSliderPurchase.activeSelf);
		Run("tap BaseGarage.ColorSliderPurchaseButton");
		Assert.True(Garage.NotEnoughCoinsSlider.activeSelf);
		Assert.False(RALVENIXGameConstants.IsColorPickerPurchased);
		Run("tap BaseGarage.LaterColorSlider");
		Assert.False(Garage.NotEnoughCoinsSlider.activeSelf);

		// 1500 coins pay for the picker and leave 500, so its price is 1000.
		P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, 1500);
		Run("tap BaseGarage.ColorSliderPurchaseButton");
		Assert.True(RALVENIXGameConstants.IsColorPickerPurchased);
		Assert.Equal(500, Coins);
		Assert.True(Garage.ColorSliderParent.activeInHierarchy);
		// The slider is set to 1.5 and then the change handler runs; it saves the raw value and
		// the fifth material's green and blue as 0.5 each, red 0, giving (0, 0.5, 0.5), and
		// selects colour index 4.
		Run("tap Slider.set_value 1.5", "tap BaseGarage.ColorSliderValueChange");
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("SedanColoSliderVal"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("ColorCodeOf5thMat_green_Sedan"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("ColorCodeOf5thMat_blue_Sedan"));
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentColorOf_Sedan"));
		Color slid = car.myMaterials[4].color;
		Assert.Equal((0f, 0.5f, 0.5f), (slid.r, slid.g, slid.b));

		// The Taxi is a public-service vehicle: no colour controls.
		Run("tap BaseGarage._Next");
		// None of the three colour containers is active for the Taxi.
		Assert.False(Garage.ColorButtonParent.activeSelf || Garage.ColorSliderParent.activeSelf || Garage.ColorSliderPurchase.activeSelf);
	}

	[Fact]
	public void SelectCarAndLeaveTheGarage()
	{
		Boot();
		OpenGarage();
		// SelectCar returns to the License map; the later taps reopen the garage to test its back
		// and deals buttons.
		Run("tap BaseGarage.SelectCar");
		Assert.True(SceneLoaded("LevelSelectLicenseTest"));
		Run("tap LevelSelect.GarageBtn", "tap BaseGarage.BackToChapterSelectButton");
		Assert.True(SceneLoaded("LevelSelectLicenseTest"));
		Run("tap LevelSelect.GarageBtn", "tap BaseGarage.OpenDeals");
		Assert.True(SceneLoaded("Deals"));

		// From free drive's HUD: DRIVE goes on with the chosen car.
		Boot();
		// The free-drive flag is set directly so the ChapterUnlock tile opens FreeDrive without
		// meeting its lock.
		RALVENIXGameConstants.IsFreeDriveModeUnlocked = 1;
		// The two-second wait lets the Day level load before the HUD's garage button is tapped.
		Run("tap Intro.TapToContinue", "tap ChapterUnlock.OpenChapter FreeDrive", "tap LevelSelect.StartLevel Day", "wait 2", "tap UIManager.Garage");
		Assert.Equal("DRIVE", UnityEngine.Object.FindObjectOfType<BaseGarage>().SelectCurrentCar.GetComponentInChildren<UnityEngine.UI.Text>(true).text);
		// From the Taxi, Previous reaches the Sedan; selecting it goes back into the City scene
		// with the free-drive level.
		Run("tap BaseGarage._Previous", "tap BaseGarage.SelectCar");
		Assert.Equal("Sedan", PlayerPrefs.GetString("CurrentCar")); // free drive began on its default Taxi
		Assert.True(SceneLoaded("City") && SceneLoaded("Level_0_Freedrive"));
	}

	[Fact]
	public void DealCarIsViewedAndBackLeadsToTheGarage()
	{
		Boot();
		OpenGarage();
		// From the Taxi at 2/30 the police pack button opens Deals on pack panel 2 rather than
		// panel 0.
		Run("tap BaseGarage._Next", "tap BaseGarage.OpenPoliceCarPack");
		Assert.True(SceneLoaded("Deals"));
		Deals deals = UnityEngine.Object.FindObjectOfType<Deals>();
		Assert.True(deals.packPanels[2].activeSelf && !deals.packPanels[0].activeSelf);

		Run("tap Deals.ViewCarIn3D Bmw_PoliceCar");
		Assert.True(SceneLoaded("DealsCarsView"));
		Assert.Equal("Bmw_PoliceCar", UnityEngine.Object.FindObjectOfType<Cars>().carName);
		// The car's own speed, health and palette from the garage list.
		Assert.Equal("100mph", Text("CarSpeed"));
		DealsCarView view = DealsCarView._inst;
		// Four bars, as for the CopCar in the garage.
		Assert.Equal(4, view.healthBars.Count(b => b.GetComponent<Image>().sprite == view.barON));
		// The second palette button takes that car's palette colour at index 1 from CarProperties.
		Assert.Equal(CarProperties._instance.Cars.First(c => c._CarName == "Bmw_PoliceCar")._PalleteColor[1], view.ColorButton_2.GetComponent<Image>().color);
		Run("tap DealsCarView.ColorButton_MultipleColor_func 1");
		// A trial colour, kept under that car's name; the garage colour stays as it was.
		Assert.Equal(1, PlayerPrefs.GetInt("TempCurrentColorOf_Bmw_PoliceCar"));
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentColorOf_Bmw_PoliceCar"));

		Run("tap DealsCarView.BackToDeals");
		Assert.True(SceneLoaded("Deals"));
		// The offline boot makes the pack purchase raise an alert and leaves the deal flag false.
		Run("tap Deals.BuyPack 3");
		Assert.Contains(EtceteraAndroid.Alerts, a => a.StartsWith("NO INTERNET"));
		Assert.False(RALVENIXGameConstants.PoliceCars_DealPurchased);
		// Escape from Deals goes back to the garage on the car it was opened from, 2/30.
		Run("key Escape");
		Assert.True(SceneLoaded("Garage"));
		Assert.Equal("2/30", Text("CarNumber"));
	}

	[Fact]
	public void StoreFromTheMapSellsThroughBillingAndVideo()
	{
		Online();
		// OpenStore 0 opens the store on panel 0, checked below.
		Run("tap Intro.TapToContinue", "tap ChapterSelect.OpenChapter License", "tap LevelSelect.OpenStore 0");
		Assert.True(SceneLoaded("Store") && RALVENIXGameConstants.isStoreLoaded);
		Store store = UnityEngine.Object.FindObjectOfType<Store>();
		Assert.True(store.panels[0].activeSelf);
		// The third price label shows the configured IAP price string; the second check keeps an
		// empty price from passing.
		Assert.Equal(RALVENIXGameConstants.Coin_Pack_3_IAP, store.coinPackPrices[2].text);
		Assert.NotEqual("", store.coinPackPrices[2].text);

		int coins = Coins;
		// Online with failing billing: neither the coin pack nor no-ads changes anything.
		Run("tap Store.BuyCoinPack 2", "tap Store.BuyNoAds");
		Assert.Equal(coins, Coins);
		Assert.False(RALVENIXGameConstants.NoAdsPurchased);
		// The free-coins video pays RewardVideo_Coins within the half-second wait and clears
		// isRewardFromStore afterwards.
		Run("tap Store.FreeCoins", "wait 0.5");
		Assert.Equal(coins + RALVENIXGameConstants.RewardVideo_Coins, Coins);
		Assert.False(RALVENIXGameConstants.isRewardFromStore);

		IAP.TestPurchasesSucceed = true;
		Run("tap Store.BuyCoinPack 2");
		// Once billing succeeds, the same coin pack adds CoinPack_2 on top of the earlier video
		// reward.
		Assert.Equal(coins + RALVENIXGameConstants.RewardVideo_Coins + RALVENIXGameConstants.CoinPack_2, Coins);

		// Escape closes the store, clears isStoreLoaded and leaves the License map loaded.
		Run("key Escape");
		Assert.False(SceneLoaded("Store") || RALVENIXGameConstants.isStoreLoaded);
		Assert.True(SceneLoaded("LevelSelectLicenseTest"));
	}
}
