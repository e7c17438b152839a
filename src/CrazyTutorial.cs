/*
 * Ends the tutorial and starts play: StartGame records completion, logs the chosen drive-side
 * controls and adds the Loading scene. A coroutine then adds the level scene picked by the static
 * startingLevel and unloads the tutorial.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CrazyTutorial : MonoBehaviour {

    public static int startingLevel;


    void Start () {
	
	}
	
	
	void Update () {
	
	}

    public void StartGame(){

        InGameHUD.tutorialCompleted = true;
        // A stored "drive" value of 2, or no saved value at all since 2 is the default, is logged
        // as "lhd"; any other value is logged as "rhd".
        if (PlayerPrefs.GetInt("drive", 2) == 2)
        {
            GAHelper.LogEvent("ftue", "controls", "lhd");
        

        }
        else
        {
          GAHelper.LogEvent("ftue", "controls", "rhd");
        }


        SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
        StartCoroutine(StartSceneCo(startingLevel.ToString()));

    }


    IEnumerator StartSceneCo(string levelName)
    {
        // startingLevel 7 gives the scene "Level_1_7".
        levelName = "Level_1_"+levelName;

        int cityMapPicker = Random.Range(0, 2);
        yield return new WaitForSeconds(0.1f);
        if (RALVENIXGameConstants.GameMode == "License")
        {
            // Each case below loads "City" as a single scene, replacing the scenes already open,
            // before the level is added on top.
            ChooseLicenseTestCityScene(RALVENIXGameConstants.startLevelNo);
        }

        SceneManager.LoadScene(levelName, LoadSceneMode.Additive);
        // Levels 40 and 42 also get RailwayCrossing.
        if(levelName == "Level_1_40" || levelName == "Level_1_42")
        {
            SceneManager.LoadScene("RailwayCrossing", LoadSceneMode.Additive);

        }
            SceneManager.UnloadSceneAsync("CrazyTutorial");

    }


    void ChooseLicenseTestCityScene(int lvlNum)
    {
   
        switch(lvlNum)
        {
            case 1:
            case 4:
            case 6:
            case 16:
            case 18:
            case 22:
            case 23:
            case 24:
            case 25:

                SceneManager.LoadScene("City");
               
                
                break;
            case 2:
            case 3:
            case 5:
            case 8:
            case 13:
            case 19:
            case 20:
            case 21:

                SceneManager.LoadScene("City");
                break;

            default:
                SceneManager.LoadScene("City");


                break;

        }


    }




}
