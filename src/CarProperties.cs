/*
 * Keeps the inspector-edited car list as a static singleton, reorders it so each slot matches its
 * garage number, sets coin prices by car name and marks cars unlocked from saved flags or global
 * switches. Awake applies the unlock-everything switch; Start sorts, prices and then reads the
 * "CarIsUnlock_" flags, so anything reading Cars earlier sees the inspector order and prices.
 */
using UnityEngine;
using Prime31;

public class CarProperties : MonoBehaviour
{
	public _CarProperties[] Cars;

	/// <summary>
	/// Only the first instance to wake stores itself here.
	/// </summary>
	public static CarProperties _instance;

	void Awake()
	{
		if (_instance==null) {
			_instance = this;
		}

		// Clearing both unlock routes along with setting _IsCarUnlocked marks a car as owned
		// rather than purchasable; Start repeats these three writes.
		if (RALVENIXGameConstants.UnlockEveryCar) {
			for (int i = 0; i < Cars.Length; i++) {
				Cars [i]._IsCarUnlocked = true;
				Cars [i]._UnlockByCoin = false;
				Cars [i]._UnlockByIAP = false;
			}
		}
	}

	/// <summary>
	/// Example with garage numbers [3,1,2]: at i=0, number 1 is found at j=1 and swapped in, giving
	/// [1,3,2]; at i=1, number 2 is found at j=2, giving [1,2,3].
	/// </summary>
	void SortItOut(){
		for (int i = 0; i < Cars.Length; i++) {
			_CarProperties temp = new _CarProperties ();
			_CarProperties carForSlot = new _CarProperties ();
			int swapIndex = i;
			// Puts into slot i the car whose _CarNumbInGarage is i+1, swapping the current
			// occupant out. If no car has that number, swapIndex stays i and slot i keeps its car.
			if (Cars [i]._CarNumbInGarage != i+1) {
				for (int j = 0; j < Cars.Length; j++) {
					if (Cars [j]._CarNumbInGarage == i+1) {
						carForSlot = Cars [j];
						swapIndex = j;
						break;
					} 
				}
				temp = Cars [i];
				Cars [i] = carForSlot;
				Cars [swapIndex] = temp;
			} 
		}
	}

	void Start(){
		SortItOut ();

		for (int i = 0; i < Cars.Length; i++) {
			// Cars whose names are not listed keep the CoinValue set in the inspector.
			switch (Cars[i]._CarName) {
			case "Sedan":
				// Because this flag is written on every start, the unlock loop below always treats
				// Sedan as owned.
				Prime31.P31Prefs.setBool("CarIsUnlock_Sedan",true);
				Cars [i].CoinValue = RALVENIXGameConstants.SedanCoins;			
				break;
			case "Taxi":
				Cars [i].CoinValue = RALVENIXGameConstants.TaxiCoins;
				break;
			case "CopCar":
				 Cars [i].CoinValue = RALVENIXGameConstants.CopCarCoins;
				break;
			case "FireTruck":
				Cars [i].CoinValue = RALVENIXGameConstants.FireTruckCoins;
				break;
			case "TowTruck":
				Cars [i].CoinValue = RALVENIXGameConstants.TowTruckCoins;
				break;
			case "DumpTruck":
				Cars [i].CoinValue = RALVENIXGameConstants.DumpTruckCoins;
				break;
			case "Limo":
				Cars [i].CoinValue = RALVENIXGameConstants.LimoCoins;
				break;
			case "Bus":
				Cars [i].CoinValue = RALVENIXGameConstants.BusCoins;
				break;
			case "Ambulance":
				Cars [i].CoinValue = RALVENIXGameConstants.AmbulanceCoins;
				break;
			case "Tank":
				Cars [i].CoinValue = RALVENIXGameConstants.TankCoins;
				break;
			case "SwatTruck":
				Cars [i].CoinValue = RALVENIXGameConstants.SwatTruckCoins;
				break;
			case "CuteCar":
				Cars [i].CoinValue = RALVENIXGameConstants.CuteCarCoins;
				break;
			case "MonsterTruck":
				Cars [i].CoinValue = RALVENIXGameConstants.MonsterTruckCoins;
				break;
			case "VintageCar":
				Cars [i].CoinValue = RALVENIXGameConstants.VintageCarCoins;
				break;
			case "DuneBuggy":
				Cars [i].CoinValue = RALVENIXGameConstants.DuneBuggyCoins;
				break;
			}
		}

		for (int i = 0; i < _instance.Cars.Length; i++) {
			if (P31Prefs.getBool("CarIsUnlock_" + _instance.Cars [i]._CarName)) {
				_instance.Cars [i]._IsCarUnlocked = true;
				_instance.Cars [i]._UnlockByCoin = false;
				_instance.Cars [i]._UnlockByIAP = false;
			}
		}

		// Every car's flag is stored through PlayerPrefsX and saved, then each car is unlocked in
		// memory.
		if (RALVENIXGameConstants.ComboPurchased) {
			for (int i = 0; i < Cars.Length; i++) {
				PlayerPrefsX.SetBool ("CarIsUnlock_" + Cars [i]._CarName, true);
				PlayerPrefs.Save ();
				Cars [i]._IsCarUnlocked = true;
				Cars [i]._UnlockByCoin = false;
				Cars [i]._UnlockByIAP = false;
			}
		}
	}
}
