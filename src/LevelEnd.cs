/*
 * Shows the level result screen and sends the player back to the menu scenes. Start picks the win
 * or lose panel from GameData.levelWon and clears the level data. It then hides the garage or some
 * text depending on the scene and mode, and places the rate button. Home and GotoChapterSelect
 * both set GameConstants.fromScreen from the scene index and mode, then load scene 0 with the
 * Garage scene added on top. Escape runs GotoChapterSelect, and the share object is hidden again
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
 

public class LevelEnd : MonoBehaviour {
	
	public GameObject winScreen;
	public GameObject loseScreen;
	public GameObject garage;
	public GameObject rateus;
	public GameObject share;
	public GameObject[] hideText;
	public Text starCount;

	void Start()
	{
		// levelWon must be read here, before ClearLevelData below runs.
		if(GameData.levelWon){
			winScreen.SetActive(true);
			rateus.SetActive(true);
		}
		else{
			loseScreen.SetActive(true);
			rateus.SetActive(false);
		}

		GameData.ClearLevelData();

		// Only scene build indexes 41 to 60 hide the garage, and an unassigned garage is skipped.
		if(Application.loadedLevel >= 41 && Application.loadedLevel <= 60 && garage != null)
		{
			garage.SetActive(false);
		}

		if(GameConstants.constants.currentMode == GameConstants.Modes.City_test || GameConstants.constants.currentMode == GameConstants.Modes.Snow || GameConstants.constants.currentMode == GameConstants.Modes.Rain )
		{
			for(int i = 0; i < hideText.Length; i++)
			{
				hideText[i].SetActive(false);
			}
		}
		share.SetActive(false);

		rateus.GetComponent<RectTransform>().anchoredPosition = new Vector2(-330f,143.3f);
		rateus.GetComponent<RectTransform>().sizeDelta = new Vector2(278.41f,110f);
	}

	void OnEnable()	
	{
		UIManager.IsEscapePause = true;
	}

	void Update()
	{
		if(share.gameObject.activeSelf)
		{
			share.gameObject.SetActive(false);
		}

		// activeInHierarchy keeps the back key from acting while this screen's object is hidden.
		if(Input.GetKeyDown(KeyCode.Escape) && gameObject.activeInHierarchy)
		{
			GotoChapterSelect();
		}
	}

	public void Home()
	{
		GameConstants.ShowNewChapterBlip = false;
		GameConstants.fromScreen = "Home";
		// The chapter redirect is stored only when no NewCarUnlocked component exists in the
		// loaded scenes.
		if(FindObjectOfType<NewCarUnlocked>() == null)
		{
			PlayerPrefs.SetInt("DirectToChapter", 100);
		}

		GameConstants.homeFromLevelEnd = true;
		
		Dictionary<string, string> dict = new Dictionary<string, string>();
		if (UIManager.ui.bGameWon) {
			dict.Add("Property", "level win screen");
		}
		else {
			dict.Add("Property", "level lose screen");
		}
		GameConstants.fromScreen = string.Empty;
		// The checks run in order. A scene index above 40 gives "city" before the mode is looked
		// at, and free mode overrides every earlier choice, so index 45 in free mode ends as
		// "free".
		if(Application.loadedLevel > 40)
		{
			GameConstants.fromScreen = "city";
		}
		else if(GameConstants.constants.currentMode == GameConstants.Modes.Parking_garage)
		{
			GameConstants.fromScreen = "basement";
		}
		else if(GameConstants.constants.currentMode == GameConstants.Modes.Default )
		{
			GameConstants.fromScreen = "parking";
		}

		if(GameManager.gameManager.isFreeMode){
			GameConstants.fromScreen = "free";
			GameConstants.constants.currentMode = GameConstants.Modes.Free;
		}
		// LoadLevel replaces all scenes with scene 0, and then the Garage scene is loaded on top
		// of it.
		Application.LoadLevel (0);
		Application.LoadLevelAdditive("Garage");
		
		
	}
	
	public void Next()
	{
		
	}

	public void GotoChapterSelect ()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		if (UIManager.ui.bGameWon) {
			dict.Add("Property", "level win screen");
		}
		else {
			dict.Add("Property", "level lose screen");
		}
		GameConstants.fromScreen = string.Empty;
		if(Application.loadedLevel > 40)
		{
			GameConstants.fromScreen = "city";
		}
		else if(GameConstants.constants.currentMode == GameConstants.Modes.Parking_garage)
		{
			GameConstants.fromScreen = "basement";
		}
		else if(GameConstants.constants.currentMode == GameConstants.Modes.Default )
		{
			GameConstants.fromScreen = "parking";
		}
		if(GameManager.gameManager.isFreeMode){
			GameConstants.fromScreen = "free";
			GameConstants.constants.currentMode = GameConstants.Modes.Free;
		}
		Application.LoadLevel (0);
		Application.LoadLevelAdditive("Garage");
	
	}
	
	public void UpdateStars(){
	}
}
