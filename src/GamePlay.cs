/*
 * Handles pausing, resuming and end-of-level transitions by writing the shared static game state
 * in RALVENIXGameConstants and then switching scenes. Escape toggles only between play and pause.
 * In any other state the key does nothing. The level-select and retry paths check for an
 * interstitial ad before loading their scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlay : MonoBehaviour {

	public GameObject pauseScreenPanel;


	// Use this for initialization
	void Start () {
		
	}
	
	void Update () {
		// GetKeyUp fires once on release, so holding Escape cannot flip the state on every frame.
		if(Input.GetKeyUp(KeyCode.Escape)){
			if(RALVENIXGameConstants.gameState == GameStates.GAME_PLAY){
				PauseGame();
			}else if(RALVENIXGameConstants.gameState == GameStates.GAME_PAUSE){
				ResumeGame();
			}
		}
	}


	public void PauseGame(){
		pauseScreenPanel.SetActive (true);
		// The panel and the state change together so that the next Escape press in Update resumes
		// play.
		RALVENIXGameConstants.gameState = GameStates.GAME_PAUSE;
	}

	public void ResumeGame(){
		pauseScreenPanel.SetActive (false);
		RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
	}

	public void GameOverWin(){
		RALVENIXGameConstants.gameState = GameStates.GAME_WIN;
		// The state is written before the load, so it is already set when the GameOver scene
		// starts.
		SceneManager.LoadScene ("GameOver");
	}

	public void GameOverLose(){
		RALVENIXGameConstants.gameState = GameStates.GAME_LOSE;
		SceneManager.LoadScene ("GameOver");
	}

	public void OpenLevelSelect(){
		RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
		RALVENIXAdHelper.CheckForInterstitial();
		SceneManager.LoadScene ("LevelSelect");
	}

	public void Retry(){
		// Resets the state to play before reloading the "GamePlay" scene.
		RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
		RALVENIXAdHelper.CheckForInterstitial();
		SceneManager.LoadScene ("GamePlay");
	}

}
