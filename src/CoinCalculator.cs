/*
 * Looks up the end-of-level coin reward for a car and a star rating from per-car tables in
 * RALVENIXGameConstants. The car name is first mapped to a case number, which selects the table,
 * and the star count then picks the entry within that table.
 */
using UnityEngine;
using System.Collections.Generic;



public class CoinCalculator : MonoBehaviour
{



    /// <summary>
    /// Maps each supported car name to the switch case that holds its coin table; the initial
    /// capacity of 15 matches the entry count. Names are matched exactly and case-sensitively by
    /// the default string comparer.
    /// </summary>
    static Dictionary<string, int> carStarCoinCalculator = new Dictionary<string, int>(15)
    {
        {"Sedan",0},
        {"Taxi",1 },
        {"CopCar",2},
        {"FireTruck",3},
        {"TowTruck",4},
        {"DumpTruck",5},
        {"DuneBuggy",6},
        {"Ambulance",7},
        {"Tank",8},
        {"SwatTruck",9},
        {"CuteCar",10},
        {"MonsterTruck",11},
        {"Bus",12},
        {"VintageCar",13},
        {"Limo",14}
    };
    /// <summary>
    /// starCount is 1-based and indexes the chosen table at starCount - 1, so it must be at least 1
    /// and no more than the table's length; for example ("Taxi", 3) returns TaxiStarCoins[2].
    /// </summary>
    public static int LevelEndCoins(string carName, int starCount)
    {
        int carIndex;

        if (carName != null)
            if (carStarCoinCalculator.TryGetValue(carName, out carIndex))
                switch (carIndex)
                {
                    case 0:
                       
                        return RALVENIXGameConstants.SedanStarCoins[starCount-1];
                    case 1:
                        
                        return RALVENIXGameConstants.TaxiStarCoins[starCount - 1];
                    case 2:
                       
                        return RALVENIXGameConstants.CopCarStarCoins[starCount - 1];
                    case 3:
                        
                        return RALVENIXGameConstants.FireTruckStarCoins[starCount - 1];
                    case 4:
                        
                        return RALVENIXGameConstants.TowTruckStarCoins[starCount - 1];
                    case 5:
                       
                        return RALVENIXGameConstants.DumpTruckStarCoins[starCount - 1];
                    case 6:
                        
                        return RALVENIXGameConstants.DuneBuggyStarCoins[starCount - 1];
                    case 7:
                        
                        return RALVENIXGameConstants.AmbulanceStarCoins[starCount - 1];
                    case 8:

                        return RALVENIXGameConstants.TankStarCoins[starCount - 1];
                    case 9:

                        return RALVENIXGameConstants.SwatTruckStarCoins[starCount - 1];

                    case 10:
                        return RALVENIXGameConstants.CuteCarStarCoins[starCount - 1];
                    case 11:
                        return RALVENIXGameConstants.MonsterTruckStarCoins[starCount - 1];
                    case 12:
                        return RALVENIXGameConstants.BusStarCoins[starCount - 1];
                    case 13:
                        return RALVENIXGameConstants.VintageStarCoins[starCount - 1];
                    case 14:
                        return RALVENIXGameConstants.LimoStarCoins[starCount - 1];
                }

        // A null car name, or one missing from the dictionary, falls through to the Sedan table
        // with the same star index.
        return RALVENIXGameConstants.SedanStarCoins[starCount - 1];

    }
}
