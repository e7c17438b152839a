/*
 * Streams city sections in and out as the car passes a gate trigger. One second after a car
 * enters, LoadCity unloads levelToUnload and adds levelToLoad additively, skipping any name that
 * is empty or whose loaded state makes the step pointless. If the target is not loaded yet when
 * the car enters, a "Loader" scene is added 0.3 s after entry and removed 1.5 s after that. Update
 * also handles an H key and a four-finger touch, which swap scenes without the trigger. Start
 * picks the companion's warning texts from GameManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;
using UnityEngine.UI;

public class CityGate : MonoBehaviour
{

    public bool isTriggered;
    public bool isTrigger;
    public bool instantGameOver;
    public string levelToLoad, levelToUnload;
    bool tunnelLoaded;
    public string msg1;
    public string msg2;
    Image loader;
	public bool used;
	public string commonSceneName;
	/// <summary>
	/// When the companion is not the justin one, msg1 is picked from these two texts in Start.
	/// </summary>
	private string[] texts = { "Careful! You’ll ruin the car.", "Ouch! We could’ve gotten hurt." };

    void Start()
    {
        if (GameManager.gameManager != null)
        {
            if (GameManager.gameManager.CompanionSelect.justin)
            {
                msg1 = "Watch it! You’ll lose a life if you don’t follow the road sign.";
                msg2 = "Careful! You’re down to last life.";
            }
            else
            {
                // The integer Range excludes its upper bound, so either text can be picked.
                msg1 = texts[Random.Range(0, texts.Length)];
                msg2 = "Careful! You’re down to last life.";
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.H))
        {
            SceneManager.UnloadScene("roadsignsnight");
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(levelToLoad));
        }

        if (!tunnelLoaded)
        {
            // tunnelLoaded latches after the first four-finger touch, so this path loads the city
            // at most once per gate.
            if (Input.touchCount == 4)
            {
                LoadCity();
                tunnelLoaded = true;
            }
        }
    }

    /// <summary>
    /// Scans only the scenes loaded right now and matches them by exact name.
    /// </summary>
    public bool GetLoadedSceneByName(string name)
    {
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            if (SceneManager.GetSceneAt(i).name == name)
                return true;
        }
        return false;
    }

	void OnTriggerEnter(Collider col)
	{
        if (col.gameObject.tag == "Car")
        {
            Invoke("LoadCity", 1f);
			// This check uses the scenes loaded at entry time, before the delayed LoadCity runs,
			// so the loader scene shows only when the target was missing.
			if(!GetLoadedSceneByName(levelToLoad) && levelToLoad!=string.Empty)
			{
				Invoke("StartAnime",0.3f);	
			}        
        }

	}

	void StartAnime()
	{
		if(!GetLoadedSceneByName("Loader"))
		{
			Application.LoadLevelAdditive ("Loader");
		}
		// The loader is removed 1.5 s after StartAnime runs, which is 1.8 s after the car entered.
		Invoke ("StopAnime",1.5f);
	}

	void StopAnime()
	{
		if(GetLoadedSceneByName("Loader"))
		{
			SceneManager.UnloadScene ("Loader");
		}
	}

	void LoadCity()
	{
        // Unloading comes before loading, and a name that is empty skips its step.
        if (GetLoadedSceneByName(levelToUnload) && levelToUnload != string.Empty)
        {
            SceneManager.UnloadScene(levelToUnload);
        }

        if (!GetLoadedSceneByName(levelToLoad) && levelToLoad != string.Empty)
        {
            Application.LoadLevelAdditive(levelToLoad);
        }
	}
	
	void OnTriggerExit(Collider col)
	{
            // A child gate marked isTrigger clears isTriggered on the CityGate of its parent. Any
            // other gate clears its own.
            if (col.gameObject.tag == "Car" && isTrigger)
            {
                    transform.parent.GetComponent<CityGate>().isTriggered = false;
            }
            if (col.gameObject.tag == "Car" && !isTrigger)
            {
                    isTriggered = false;
            }
	}
	
	
}
