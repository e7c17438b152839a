using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
/// <summary>
/// Single persistent instance that loads lessons, license tests and free-drive maps by stacking
/// scenes.
/// </summary>
public class LevelDataManager : MonoBehaviour
{
    public static LevelDataManager instance;

    [HideInInspector]
    public int[] levelBGScene;

    [HideInInspector]
    public int[] levelsToRedirectToChapterSelect;

    //To create an instance to access data
    void Awake()
    {
        // The first instance survives scene loads. Any later copy destroys itself, so only one
        // remains.
        if(instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        levelBGScene = new int[] { 0, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 };
        // Finishing level 5 or 10 goes back to build index 0 instead of the next level.
        levelsToRedirectToChapterSelect = new int[2]{ 5, 10};
    }

    public void RestartLevel(int levelNum)
    {
        // The Loading scene is added first so it stays visible during the 0.1 s wait in
        // StartSceneCo.
        SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
        RALVENIXGameConstants.DirectLevel_FromCarUnlock = levelNum.ToString();

        RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;

        StartCoroutine(StartSceneCo(levelNum));
    }

    /// <summary>
    /// Each restart alternates between FreeDriveCity1 and FreeDriveCity2. The day counter is used
    /// in City and the dusk counter everywhere else.
    /// </summary>
    public void RestartFreeDrive()
    {
        if (SceneManager.GetActiveScene().name == "City")
        {
            // Any value other than 2, including the starting value, switches to the second map.
            if (RALVENIXGameConstants.FreeDriveCurrentCityDay == 2)
            {
                RALVENIXGameConstants.FreeDriveCurrentCityDay = 1;
                // City is loaded on its own first and the map is added on top, so the single load
                // does not drop the map.
                SceneManager.LoadScene("City");
                SceneManager.LoadScene("FreeDriveCity1", LoadSceneMode.Additive);
            }
            else
            {
                RALVENIXGameConstants.FreeDriveCurrentCityDay = 2;
                SceneManager.LoadScene("City");
                SceneManager.LoadScene("FreeDriveCity2", LoadSceneMode.Additive);
            }
        }
        else
        {
            if (RALVENIXGameConstants.FreeDriveCurrentCityDusk == 2)
            {
                RALVENIXGameConstants.FreeDriveCurrentCityDusk = 1;
                SceneManager.LoadScene("City");
                SceneManager.LoadScene("FreeDriveCity1", LoadSceneMode.Additive);
            }
            else
            {
                RALVENIXGameConstants.FreeDriveCurrentCityDusk = 2;
                SceneManager.LoadScene("City");
                SceneManager.LoadScene("FreeDriveCity2", LoadSceneMode.Additive);
            }
        }
    }

    public void LoadNextLevel(int levelNum)
    {
        Application.LoadLevelAdditive("Loading");
        StartCoroutine(StartSceneCo(levelNum));
    }

    IEnumerator StartSceneCo(int levelNum)
    {
        // Rolled before the wait. It picks day or dusk in Academy and has no effect in License.
        int rndm = Random.Range(0, 2);

        yield return new WaitForSeconds(.1f);

        string condition = string.Empty;

        if (RALVENIXGameConstants.GameMode == "License")
        {
            ChooseLicenseTestCityScene(levelNum);
            // Level scenes are named by number; for example, level 7 adds "Level_1_7" over City.
            SceneManager.LoadScene("Level_1_" + levelNum, LoadSceneMode.Additive);
        }

        if (RALVENIXGameConstants.GameMode == "Academy")
        {
            if (rndm == 0)
            {
                condition = "_Day";
            }
            else
            {
                condition = "_Dusk";
            }
            ChooseAcademyCityScene(levelNum, condition);
            SceneManager.LoadScene("Level_1_" + levelNum, LoadSceneMode.Additive);
        }
        // Levels 40 and 42 also add the RailwayCrossing scene, as LevelSelect's start does.
        if (levelNum == 40 || levelNum == 42)
        {
            SceneManager.LoadScene("RailwayCrossing", LoadSceneMode.Additive);
        }
    }

    private void ChooseLicenseTestCityScene(int lvlNum)
    {
        // Every group loads City; the case labels only sort the test tracks.
        switch (lvlNum)
        {
            //Resychled Test Tracks
            case 1:
            case 4:
            case 6:
            case 16:
            case 18:
            case 22:
            case 23:
            case 24:
            case 25:
                {
                    SceneManager.LoadScene("City");
                    break;
                }
            //New Test tracks
            case 2:
            case 3:
            case 5:
            case 8:
            case 13:
            case 19:
            case 20:
            case 21:
                {
                    SceneManager.LoadScene("City");
                    break;
                }
            //Rest
            default:
                {
                    SceneManager.LoadScene("City");
                    break;
                }
        }
    }

    private void ChooseAcademyCityScene(int lvlNum , string condition)
    {
        switch (lvlNum)
        {
            default:
                {
                    SceneManager.LoadScene("City");
                    break;
                }
        }
    }

    public void StartNextLevel(int level)
    {
        bool isLevelRedirectToChapterSelect = false;
        // Checks the level against each redirect entry; currently there are two.
        for (int a = 0; a < levelsToRedirectToChapterSelect.Length; a++)
        {
            if (level == levelsToRedirectToChapterSelect[a])
            {
                isLevelRedirectToChapterSelect = true;
            }
        }

        if(isLevelRedirectToChapterSelect)
        {
            // currentScene is set before build index 0 loads.
            GameConstants.constants.currentScene = GameConstants.Scenes.MODE_SELECT;
            SceneManager.LoadScene(0);
        }
        else
        {
            // Half the time the road-sign scene loaded is the dusk variant.
            int rndm = Random.Range(0, 2);
            if (rndm == 0)
            {
                StartCoroutine(StartLevelDelayed(level, "roadsigns"));
            }
            else
            {
                StartCoroutine(StartLevelDelayed(level, "roadsigns_dusk"));
            }
        }



    }

    IEnumerator StartLevelDelayed(int level,string _scenarios)
    {
        yield return new WaitForSeconds(.01f);
        // The road signs load asynchronously and the level is added by build index once they are
        // in, so a level number must equal its build index.
        yield return Application.LoadLevelAsync(_scenarios);
        Application.LoadLevelAdditive(level);

    }
}
