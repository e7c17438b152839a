/*
 * In License mode, sets a map blip's sprite to the icon of a level's character. Level blips read
 * their 1-based level from the GameObject name, while the object named "Character" uses the
 * current start level.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DynamicBlips : MonoBehaviour
{
    public List<Sprite> allBlipIcons = new List<Sprite>();
    // Use this for initialization
    void Start()
    {
        if (RALVENIXGameConstants.GameMode == "License")
            ApplyBlips();


    }
    public void ApplyBlips()
    {
        if (gameObject.name != "Character")
        {
            if (gameObject.activeSelf)
            {
                // An object named "3" uses CrazyCharacter[2]; a non-numeric name makes int.Parse
                // throw.
                int currentNumber = int.Parse(gameObject.name);

                for (int i = 0; i < allBlipIcons.Count; i++)
                {
                    // Icons match by substring of the lowercased character name, and because the
                    // loop does not stop, the last match wins.
                    if (allBlipIcons[i].name.Contains(GameConstants.CrazyCharacter[currentNumber - 1].ToLower()))
                        this.gameObject.GetComponent<Image>().sprite = allBlipIcons[i];
                }
            }




        }
        else
        {
            Debug.Log("Game Object Name : " + gameObject.name);
            Debug.Log("Char Name: " + GameConstants.CrazyCharacter[RALVENIXGameConstants.startLevelNo - 1].ToLower());
            for (int i = 0; i < allBlipIcons.Count; i++)
            {
                if (allBlipIcons[i].name.Contains(GameConstants.CrazyCharacter[RALVENIXGameConstants.startLevelNo - 1].ToLower()))
                {
                    this.gameObject.GetComponent<Image>().sprite = allBlipIcons[i];
                    Debug.Log("Setting Blip: "+allBlipIcons[i].name);
                }
            }
        }
    }
 
    void Update()
    {

    }
}
