/*
 * Sets up one level button on the map. It reads the level number from the digits in its object's
 * name and asks ScoreManager for the stars earned and the unlock state. An unlocked level gets an
 * interactive button with three star images filled to the earned count; a locked one is disabled
 * behind its lock image.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class LevelStatus : MonoBehaviour {

	protected int stars;
	public GameObject[] star;
	public GameObject LockImg;
	public Sprite StarON, StarOff;
	int CurrentLevelNumber;

	void Start ()
	{
		// For a name like Level12, Alpha is Level and Numeric is 12. A name without digits leaves
		// Numeric empty, and Convert.ToInt16 then throws.
		Regex  regexObj = new Regex(@"(?<Alpha>[a-zA-Z_]*)(?<Numeric>[0-9]*)");
		Match  matchResults = regexObj.Match(gameObject.name);
		

		var alpha = matchResults.Groups ["Alpha"].Value;
		var numeric = matchResults.Groups ["Numeric"].Value;


		// The lock image is looked up as a child object named lock.
		LockImg = transform.FindChild ("lock").gameObject;

		stars = ScoreManager.GetStarsFor(Convert.ToInt16(numeric));
		CurrentLevelNumber = Convert.ToInt16 (numeric);

		if(ScoreManager.IsLevelUnlocked(Convert.ToInt16(numeric)))
		{
			Unlock();
		}
		else
		{
			Lock ();
		}
	}

	void Update () 
	{
	}


	void Unlock () 
	{
		GetComponent<Button> ().interactable = true;
		if (LockImg != null) {
			LockImg.SetActive (false);
		}
		
		star [0].SetActive (true);
		star [1].SetActive (true);
		star [2].SetActive (true);

		// Star counts 0 to 3 set all three sprites; any other count leaves the sprites unchanged.
		switch (stars) {
		case 0:
			
		star [0].GetComponent<Image>().sprite = StarOff;
	    star [1].GetComponent<Image>().sprite = StarOff;
		star [2].GetComponent<Image>().sprite = StarOff;
			if (CurrentLevelNumber > 4 && CurrentLevelNumber < 46)
			{
				int x = (CurrentLevelNumber - 4) * 90;
				float x1 = x * -1;
			}
			else if(CurrentLevelNumber < 4)
			{
			}
			else if(CurrentLevelNumber > 45)
			{
			}
			break;
		case 1:
		star [0].GetComponent<Image>().sprite = StarON;
		star [1].GetComponent<Image>().sprite = StarOff;
		star [2].GetComponent<Image>().sprite = StarOff;
			break;
		case 2:
		star [0].GetComponent<Image>().sprite = StarON;
		star [1].GetComponent<Image>().sprite = StarON;
		star [2].GetComponent<Image>().sprite = StarOff;
			break;
		case 3:
		star [0].GetComponent<Image>().sprite = StarON;
		star [1].GetComponent<Image>().sprite = StarON;
		star [2].GetComponent<Image>().sprite = StarON;
			break;
		}
	}
    /// <summary>
    /// The Animator is disabled as well, so any button animation stops on locked levels.
    /// </summary>
    void Lock()
    {
		if (LockImg != null) {
			LockImg.SetActive (true);
		}
		GetComponent<Button> ().interactable = false;
		GetComponent<Animator> ().enabled = false;
		
		star [0].SetActive (false);
		star [1].SetActive (false);
		star [2].SetActive (false);
	}
}
