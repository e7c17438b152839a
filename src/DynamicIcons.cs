/*
 * Fills the level-start and car-unlock UI with the current level's car, its coin value, the
 * character icon and the character name, reached through the static instance set in Awake. Each of
 * the three parts has its own try block, so if one fails it is logged as a warning and the others
 * still run.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DynamicIcons : MonoBehaviour {

    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    public static DynamicIcons instance;
    public List<Sprite> allCarIcons = new List<Sprite>();
    public List<GameObject> allCharacterIcons = new List<GameObject>();
    public Image currentCarIcon;
    public Image carPurchasedIcon;
    public Text characterName;
    public Text carPurchasedText;
    public Text carUnlockCoins;
    void Awake()
    {
        instance = this;
    }

    public void ApplyCurrentIcons()
    {
        // startLevelNo is 1-based, so level 5 reads index 4 of the car and character name arrays.
        int levelNo = RALVENIXGameConstants.startLevelNo - 1;
        try
        {
            if (currentCarIcon != null && allCarIcons.Count > 0)
            {
                for (int i = 0; i < allCarIcons.Count; i++)
                {
                         // License mode matches the level's assigned car, and FreeDrive matches
                         // the car saved as "CurrentCar". Matching is by substring and the loop
                         // continues, so the last matching sprite wins.
                         if (allCarIcons[i].name.Contains(GameConstants.CrazyCarName[levelNo]) && RALVENIXGameConstants.GameMode=="License")
                    {
                        currentCarIcon.sprite = allCarIcons[i];
                        carPurchasedIcon.sprite = allCarIcons[i];
                        carPurchasedText.text = "You Have Unlocked a \n" + GameConstants.CrazyCarName[levelNo];
                    }
                        
                          else if(allCarIcons[i].name.Contains(PlayerPrefs.GetString("CurrentCar")) && RALVENIXGameConstants.GameMode=="FreeDrive")
                    {
                        currentCarIcon.sprite = allCarIcons[i];
                        carPurchasedIcon.sprite = allCarIcons[i];
                        carPurchasedText.text = "You Have Unlocked a \n" + PlayerPrefs.GetString("CurrentCar");
                    }
                }
               
            }

            // Shows the CoinValue of the car whose _CarName appears in the chosen sprite's name.
            for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
            {
                if (currentCarIcon.sprite.name.Contains(CarProperties._instance.Cars[i]._CarName) && carUnlockCoins!= null)
                {
                    carUnlockCoins.text = CarProperties._instance.Cars[i].CoinValue.ToString();
                }
            }
        }
        catch(System.Exception ex)
        {
            Debug.LogWarning("Dynamic Car Icons Exception: "+ex);
        }

        try
        {
            if (allCharacterIcons.Count > 0)
            {
              
                // Every character icon is hidden first, so only those whose name contains the
                // level's character end up visible.
                foreach (GameObject gObj in allCharacterIcons)
                {
                    gObj.SetActive(false);
                }
                for (int i = 0; i < allCharacterIcons.Count; i++)
                {
                    if (allCharacterIcons[i].name.Contains(GameConstants.CrazyCharacter[levelNo]))
                        allCharacterIcons[i].SetActive(true);
                }
            }

        }
        catch(System.Exception ex)
        {
            Debug.LogWarning("Dynamic Character Icons Exception: "+ex);
        }


        try
        {
            if (characterName != null)
            {
                characterName.text = GameConstants.CrazyCharacter[levelNo];

            }
        
        
        }
        catch (System.Exception ex)
        {
            Debug.LogWarning("Dynamic Character Names Exception: " + ex);
        }

    }
	
	void Update () {
	
	}
}
