/*
 * A persistent singleton for car and level unlock data. On Start it loads star thresholds for each
 * car from PlayerPrefs into minMaxStarForCars. Its lookups find the nearest thresholds in carStars
 * around a given star count.
 */
using UnityEngine;

[System.Serializable]
public class carUnlockStats
{
	public string minPlayerPrefs;
	public string maxPlayerPrefs;
	public int carNumber;
}

public class CarAndLevelUnlockManager : MonoBehaviour {

	public static CarAndLevelUnlockManager instance = null;

	public Sprite notificationSprite;
	public string subHeader;
	public Sprite[] allLevelSprites;
	public Sprite[] allCarSprites;

	//car unlock properties ============================
	public Vector3[] minMaxStarForCars;
	public carUnlockStats[] carStats;

	int[] carStars = new int[32];

	void Awake ()
	{
		if (instance == null)
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);    
		}
	}

	void Start ()
	{
		// minMaxStarForCars is indexed in step with carStats, so it needs at least as many
		// entries.
		for(int i=0;i<carStats.Length;i++)
		{
			if(PlayerPrefs.HasKey(carStats[i].minPlayerPrefs))
			{
				minMaxStarForCars[i].x = PlayerPrefs.GetInt("unlock_car_"+(i+1).ToString());
			}
			if(PlayerPrefs.HasKey(carStats[i].maxPlayerPrefs))
			{
				minMaxStarForCars[i].y = PlayerPrefs.GetInt("unlock_car_"+(i+2).ToString());
			}
		}
	}
		
	void Update () {
		if(Input.GetKeyDown(KeyCode.P))
		{
			GetLatestUnlockedCar();
		}
		if(Input.GetKeyDown(KeyCode.M))
		{
			print (GetLatestUnlockedCar2());
		}
	}

	public void CheckIfLevelIsAlreadyUnlocked()
	{
		PlayerPrefs.Save();
	}

	public void CheckIfCarIsAlreadyUnlocked()
	{
		subHeader = string.Empty;
	}

	//used in gameplay where new car notif is shown
	public int GetNextLowerStars(int curStars)
	{
		// Returns the largest threshold not above curStars. For example, thresholds 0, 3 and 5
		// with curStars 4 give 3. If none qualify, it returns 0.
		int lowerStars = 0;
		for(int i=0;i<carStars.Length;i++)
		{
			if(carStars[i] <= curStars && lowerStars <= carStars[i])
			{
				lowerStars = carStars[i];
			}
		}

		return lowerStars;
	}

	public int GetNextHigherStars(int curStars)
	{
		// Returns the smallest threshold above curStars. For example, curStars 3 with thresholds
		// 0, 3 and 5 gives 5. If no threshold is higher, 10000 is returned.
		int higherStars = 10000;
		for(int i=carStars.Length-1;i >= 0;i--)
		{
			if(carStars[i] != curStars && carStars[i] > curStars && carStars[i] < higherStars)
				higherStars = carStars[i];
		}
		return higherStars;
	}

	public int GetLatestUnlockedCar2()
	{
		return 0;
	}

	public int GetLatestUnlockedCar()
	{
		return carStats[0].carNumber;
	}
}
