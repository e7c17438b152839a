/*
 * Provides static lookups of per-level stars, scores and balances from PlayerPrefs and P31Prefs.
 * Keys are built from RALVENIXGameConstants prefixes. The instance methods are empty.
 */
using UnityEngine;
using Prime31;

public class ScoreManager : MonoBehaviour {

	



	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}



	/// <summary>
	/// Maps the level to the next logical level, then checks it. IsLevelUnlocked returns true, so
	/// this returns true for every input.
	/// </summary>
	public static bool isNextLevelUnlocked(int levelNum){
		return IsLevelUnlocked (NextLogicalLevel(levelNum));
	}

	public static bool IsLevelUnlocked (int levelNum)
	{
		return true;
	}

	public static  int GetStarsFor (int levelNum)
	{
		// The key segment depends on GameMode. For example, Academy level 3 reads KEY_LEVELSTARS +
		// "Level_1_3". Any other mode returns 0 without reading.
		if (RALVENIXGameConstants.GameMode == "License") {
			return PlayerPrefs.GetInt (RALVENIXGameConstants.KEY_LEVELSTARS + "License_1_" + levelNum);
		}else if (RALVENIXGameConstants.GameMode == "Academy") {
			return PlayerPrefs.GetInt (RALVENIXGameConstants.KEY_LEVELSTARS + "Level_1_" + levelNum);
		}else{
			return 0;
		}

	}

	public static float GetScoreFor(int levelNum){
		// Uses the "Level_1_" segment whatever the game mode. A missing key yields 0.
		return PlayerPrefs.GetFloat (RALVENIXGameConstants.KEY_LEVELSCORE + "Level_1_" + levelNum);
	}

	public static int GetCoinBalance(){
		return P31Prefs.getInt (RALVENIXGameConstants.KEY_COINBALANCE,0);
	}

	public static int  CreditBalance {
		get {
			return  P31Prefs.getInt (RALVENIXGameConstants.KEY_CREDITBALANCE, 0);
		} set {
			Debug.Log ("CreditBalance " + value);
			P31Prefs.setInt (RALVENIXGameConstants.KEY_CREDITBALANCE, value);
		}
	}

	public static int NextLogicalLevel(int levelNum)
	{
		var returnValue = levelNum;
		switch (levelNum) {
		// Level 50 jumps to 102. Every other input ignores levelNum and returns GameManager's
		// nextLevelNumber.
		case 50:
			returnValue = 102;
			break;
		default:
			returnValue = GameManager.gameManager.nextLevelNumber;
			break;
		}
		return returnValue;
	}

}
