/*
 * Chooses which level blips appear on the world map and where they go. Start empties the
 * level-to-car assignments, sets how many shown levels are playable from the completed-game count,
 * wipes star keys once every level has stars, fixes the viewport and places blips: level 1 or 2
 * alone for new players, otherwise a random set. AssignBlips fills random free locations with
 * unplayed levels and gives playable ones an unlocked car. PlaceBlips instead keeps each unplayed
 * level at its spot saved in LevelPositions.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Prime31;

public class GameMap : MonoBehaviour {

    /// <summary>
    /// isLocationOccupied[i] marks allBlipLocations[i] as taken, and allLevelBlips[n] is the blip
    /// for level n + 1.
    /// </summary>
    public List<RectTransform> allBlipLocations = new List<RectTransform>();
    public List<GameObject> allLevelBlips = new List<GameObject>();
    public List<bool> isLocationOccupied = new List<bool>();
    public RectTransform viewportContent;
    List<string> unlockedCars = new List<string>();
    public int maxVisibleLevels;
    /// <summary>
    /// Number of randomly placed blips that get playable levels; the remaining locations get levels
    /// whose car is locked.
    /// </summary>
    int accessibleLevelCount;
    List<int> currentOccupiedLocations = new List<int>();
    string nextLockedCar = string.Empty;





    // Use this for initialization
    void Start () {

        string[] _tempCarNames = GameConstants.CrazyCarName;

        // The first 41 level-to-car entries are emptied; AssignBlips treats empty entries as
        // playable and fills them with a random unlocked car.
        for (int i = 0; i < 41; i++)
        {
            _tempCarNames[i] = string.Empty;
        }
        GameConstants.CrazyCarName = _tempCarNames;

        // Players with fewer than two completed games may play every visible level, later only 3;
        // AssignBlips raises this back to maxVisibleLevels once every car is unlocked.
        if (RALVENIXGameConstants.gamesCompleted < 2)
        {

            accessibleLevelCount = maxVisibleLevels;

        }
        else
        {

            accessibleLevelCount = 3;

        }

        CheckForReset();


        SetViewPort();

        if (!RALVENIXGameConstants.isFirstLevelPlayed)
        {
            AssignBlips(1);
        }
        else if (!RALVENIXGameConstants.isSecondLevelPlayed)
        {
            AssignBlips(2);
        }
        else
        {
            AssignBlips();
        }


    }

    void CheckForReset()
    {
        bool allLevelsHaveStars = false;
        // Stops at the first of levels 1 to 85 without stars, so the reset runs only when all 85
        // have at least one.
        for (int i = 1; i <= 85; i++)
        {
            if (ScoreManager.GetStarsFor(i) <= 0)
            {
                allLevelsHaveStars = false;
                break;
            }
            else
            {
                allLevelsHaveStars = true;
            }
        }

        if (allLevelsHaveStars)
        {
            // Writes 0 to the License_1_ star key of each of levels 1 to 90.
            for (int i = 1; i <= 90; i++)
            {
                P31Prefs.setInt(RALVENIXGameConstants.KEY_LEVELSTARS + "License_1_"+i, 0);
                Debug.Log("Score: " + ScoreManager.GetStarsFor(i));
            }
        }

    }


    void SetViewPort()
    {

            viewportContent.anchoredPosition = new Vector2(-44f, 81f);
    }

    void AssignBlips(int lvl)
    {
        if (lvl == 1)
        {
            // A new player's first level goes to location 2 with the Sedan; the level-2 case does
            // the same for blip 1.
            allLevelBlips[0].GetComponent<RectTransform>().position = allBlipLocations[2].position;
            string[] _tempCarNames = GameConstants.CrazyCarName;
            _tempCarNames[0] = "Sedan";
            GameConstants.CrazyCarName = _tempCarNames;

        }
        else if (lvl == 2)
        {
            allLevelBlips[1].GetComponent<RectTransform>().position = allBlipLocations[2].position;
            string[] _tempCarNames = GameConstants.CrazyCarName;
            _tempCarNames[1] = "Sedan";
            GameConstants.CrazyCarName = _tempCarNames;
        }
        else
        {
            AssignBlips();
        }
    }

    public void AssignBlips()
    {
        //Clearing Lists First
        unlockedCars.Clear();
        currentOccupiedLocations.Clear();

        for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
        {

            // A car counts as unlocked if either the saved flag or its built-in setting says so;
            // nextLockedCar ends up as the last locked car in Cars order.
            if (P31Prefs.getBool("CarIsUnlock_" + CarProperties._instance.Cars[i]._CarName) || CarProperties._instance.Cars[i]._IsCarUnlocked)
            {
                unlockedCars.Add(CarProperties._instance.Cars[i]._CarName);
            }
            else
            {
                nextLockedCar = CarProperties._instance.Cars[i]._CarName;
            }

        }

        for (int i = 0; i < maxVisibleLevels; i++)
        {
            int randomPickerN = 0;
            bool keepLooking = true;

            // Retries random indices until a free one turns up, so at least maxVisibleLevels
            // locations must be free; marks are not cleared here and carry over to later calls.
            while (keepLooking)
            {

                randomPickerN = Random.Range(0, allBlipLocations.Count);
                if (!isLocationOccupied[randomPickerN])
                {
                    isLocationOccupied[randomPickerN] = true;
                    currentOccupiedLocations.Add(randomPickerN);
                    keepLooking = false;
                }


            }
        }

        List<int> availableUnlockedCarLvls = new List<int>();
        List<int> availableLockedCarLvls = new List<int>();

        for (int i = 0; i < GameConstants.CrazyCarName.Length; i++)
        {
            // Splits 0-based level indices by whether their car is unlocked; an empty car name
            // counts as unlocked.
            if (unlockedCars.Contains(GameConstants.CrazyCarName[i])|| string.IsNullOrEmpty(GameConstants.CrazyCarName[i]))
            {
                availableUnlockedCarLvls.Add(i);
            }
            else
            {
                availableLockedCarLvls.Add(i);
            }
        }

        // Levels that already have stars are dropped from both lists, so only unplayed levels are
        // placed.
        for (int i = 1; i <= allLevelBlips.Count; i++)
        {
            if (ScoreManager.GetStarsFor(i) > 0)
            {
                if (availableUnlockedCarLvls.Contains(i - 1))
                {
                    availableUnlockedCarLvls.Remove(i-1);
                }
                if(availableLockedCarLvls.Contains(i - 1))
                {
                    availableLockedCarLvls.Remove(i - 1);
                }
            }

        }



        if (unlockedCars.Count == CarProperties._instance.Cars.Length)
        {
            accessibleLevelCount = maxVisibleLevels;
        }



        for (int j = 0; j < currentOccupiedLocations.Count; j++)
        {
            // The first accessibleLevelCount locations get playable levels. The pick range grows
            // with completed games: with 7 games, Random.Range(0, 10) returns 0 to 9 as an index
            // into availableUnlockedCarLvls, so early players only see the first remaining levels.
            if (j < accessibleLevelCount )
            {
                int pickedLvl = 0;
                if(RALVENIXGameConstants.gamesCompleted<=5)
                {
                    pickedLvl = Random.Range(0, 5);
                }
                else if (RALVENIXGameConstants.gamesCompleted > 5 && RALVENIXGameConstants.gamesCompleted <= 10)
                {
                    pickedLvl = Random.Range(0, 10);
                }
                else if (RALVENIXGameConstants.gamesCompleted > 10 && RALVENIXGameConstants.gamesCompleted <= 15)
                {
                    pickedLvl = Random.Range(0, 20);
                }
                else if (RALVENIXGameConstants.gamesCompleted > 15 && RALVENIXGameConstants.gamesCompleted <= 20)
                {
                    pickedLvl = Random.Range(0, 30);
                }
                else
                {
                    pickedLvl=  Random.Range(0, availableUnlockedCarLvls.Count);
                }
               

                allLevelBlips[availableUnlockedCarLvls[pickedLvl]].GetComponent<RectTransform>().position = allBlipLocations[currentOccupiedLocations[j]].position;

                // A level still without a car gets one chosen at random from the unlocked cars.
                if(GameConstants.CrazyCarName[availableUnlockedCarLvls[pickedLvl]] == string.Empty)
                {
                    int picker = Random.Range(0, unlockedCars.Count);

                    string _selectedCar = unlockedCars[picker];
                    Debug.Log(_selectedCar);

                    string[] _tempCarNames = GameConstants.CrazyCarName;
                    _tempCarNames[availableUnlockedCarLvls[pickedLvl]] = _selectedCar;
                    GameConstants.CrazyCarName = _tempCarNames;
                   
                }
               
                availableUnlockedCarLvls.RemoveAt(pickedLvl);

            }
            else
            {
                // Locked levels stay in their list, so the same one can be picked for more than
                // one location.
                int pickedLvl = Random.Range(0, availableLockedCarLvls.Count);
                allLevelBlips[availableLockedCarLvls[pickedLvl]].GetComponent<RectTransform>().position = allBlipLocations[currentOccupiedLocations[j]].position;
            }


        }

    }

    public void PlaceBlips()
    {
        foreach (GameObject blip in allLevelBlips)
        {
            blip.SetActive(false);
        }

        int lvl = 1;
        List<int> lockedLevels = new List<int>();

        // LevelPositions maps a 1-based level number to a location index and persists across
        // calls, which keeps an unplayed level at the same map spot.
        Dictionary<int, int> tempPosition = RALVENIXGameConstants.LevelPositions;


        for (int i = 1; i <= allLevelBlips.Count; i++)
        {
            //check which levels need to be unlocked on the map


            if (ScoreManager.GetStarsFor(i) < 1 && lockedLevels.Count < maxVisibleLevels)
            {
                lockedLevels.Add(i);

            }
            else if (ScoreManager.GetStarsFor(i) >= 1)
            {
                if (tempPosition.ContainsKey(i))
                    tempPosition.Remove(i);
            }
        }
        RALVENIXGameConstants.LevelPositions = tempPosition;


        for (int i = 0; i < maxVisibleLevels; i++)
        {
            int randomPickerN = 0;
            bool keepLooking = true;

            while (keepLooking)
            {


                randomPickerN = Random.Range(0, allBlipLocations.Count);
                // A new location must be neither marked occupied nor saved for another level. It
                // is chosen and marked even when the level below already has a saved spot.
                if (!isLocationOccupied[randomPickerN] && !RALVENIXGameConstants.LevelPositions.ContainsValue(randomPickerN))
                {
                    isLocationOccupied[randomPickerN] = true;
                    keepLooking = false;

                }

            }
            // If the first unplayed level is 4, lockedLevels[0] is 4, the blip index is 3 and the
            // saved key is 4; this needs at least maxVisibleLevels unplayed levels.
            lvl = lockedLevels[i] - 1;

            //keep the same location for the level blips
            Dictionary<int, int> levelPositionsTemp = RALVENIXGameConstants.LevelPositions;
                       
            if (!levelPositionsTemp.ContainsKey(lvl + 1))
            {
                allLevelBlips[lvl].GetComponent<RectTransform>().position = allBlipLocations[randomPickerN].position;
                allLevelBlips[lvl].SetActive(true);
                levelPositionsTemp.Add(lvl + 1, randomPickerN);

            }
            else
            {
                allLevelBlips[lvl].GetComponent<RectTransform>().position = allBlipLocations[levelPositionsTemp[lvl+1]].position;
                allLevelBlips[lvl].SetActive(true);



            }

            RALVENIXGameConstants.LevelPositions = levelPositionsTemp;


        }
    }


    // Update is called once per frame
    void Update () {
	
	}
}
