/*
 * Shows the two dialogue lines of a level's character in the level-start popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStartDialoguePopup : MonoBehaviour {

    public Text LevelText;
    public Text parkText;
    public Image levelCharacter;
    public Image levelVehicle;

    // Use this for initialization
    void Start () {
	
	}

    void Assign()
    {

    }

    /// <summary>
    /// lvl is 1-based: level 3 shows CrazyCharacterDialogue1[2], and ShowParkText reads
    /// CrazyCharacterDialogue2 the same way.
    /// </summary>
    public void ShowLevelText(int lvl)
    {
        
        LevelText.text = GameConstants.CrazyCharacterDialogue1[lvl - 1];
    }

    public void ShowParkText(int lvl)
    {
        
        parkText.text=GameConstants.CrazyCharacterDialogue2[lvl - 1];
    }

    // Update is called once per frame
    void Update () {
	
	}
}
