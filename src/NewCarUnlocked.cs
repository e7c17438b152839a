/*
 * Shows a car the player can unlock in a popup scene loaded on top of another. Start matches the
 * pending unlock number to a car's garage number, spawns that car's prefab from Resources at
 * CarPos_Ros and frames it with carCamera. Buttons then close the popup, buy the car with coins
 * and go to the next level, go home, or start a level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Prime31;


public class NewCarUnlocked : MonoBehaviour {

	public static NewCarUnlocked instance;
	public GameObject popup1;

    public bool CarUnlockPopUpActive;
    public Transform CarPos_Ros;
    public Text NewCarCoinsText;
    GameObject GameoverCanvas;
    GameObject CarToDisplay;
    public Camera carCamera;
    int CarNoToinstantiate;

    void Awake()
    {
        // Keeps the first instance as the static singleton; a later duplicate destroys its own
        // GameObject but still runs the line below.
        if (instance == null)

        {
            instance = this;

        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        CarUnlockPopUpActive = true;
    }
    
	void Start () {

        GameoverCanvas = GameObject.Find("GameOverCanvas");

        if (GameoverCanvas != null)
        {
            GameoverCanvas.SetActive(false);
        }
		if (GameConstants.popupNumber == 1) {
			popup1.SetActive (true);
		} 

        //To Determinate the Car_Nuber of Car To be Instantiated as per CarProperties list.
        for (int i = 0; i < CarProperties._instance.Cars.Length; i++) {

            // When several cars share the garage number, the last match wins; with no match the
            // index keeps its previous value, which is 0 on a fresh instance.
            if (RALVENIXGameConstants.CarUnlockPopUpNumber == CarProperties._instance.Cars[i]._CarNumbInGarage)
            {
                CarNoToinstantiate = i;
            }
        
        
        }
        
        string CarToInstantiate = string.Empty;
        CarToInstantiate = CarProperties._instance.Cars[CarNoToinstantiate]._CarName.ToString();

        //Instantiate Car as per value in "CarNoToinstantiate"
        CarToDisplay = Instantiate(Resources.Load("CarsPrefab/" + CarToInstantiate), CarPos_Ros.position, CarPos_Ros.rotation) as GameObject;

        // Only this car name gets the wider 50 degree field of view and its own camera position;
        // every other car uses 30.
        if (CarToInstantiate == "AecRm1954")
        {
            carCamera.transform.position = new Vector3(98.58f, 100.3f, 107.89f);
            carCamera.fieldOfView = 50;
        }
        else
        {
            carCamera.transform.position = new Vector3(99.2f, 99.97f, 107.89f);
            carCamera.fieldOfView = 30;
        }
        // Every display prefab needs a child named Interior; it is hidden so only the body shows.
        CarToDisplay.transform.FindChild("Interior").gameObject.SetActive(false);

        //Re-Position and Scale

        CarToDisplay.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        NewCarCoinsText.text = "Unlock the car with " + CarProperties._instance.Cars[CarNoToinstantiate].CoinValue.ToString() + " coins.";
    }

    public void ForceDisplayCar()
    {
        Destroy(CarToDisplay);
        // Cycles through car indices 0 to 24: the current index is shown and then advanced,
        // wrapping to 0 after 24, so 25 calls show each of those cars once.
        CarToDisplay = Instantiate(Resources.Load("CarsPrefab/" + CarProperties._instance.Cars[forced_CarNumb]._CarName.ToString()), CarPos_Ros.position, CarPos_Ros.rotation) as GameObject;
        CarToDisplay.transform.FindChild("Interior").gameObject.SetActive(false);
        CarToDisplay.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        if (forced_CarNumb >= 24)
        {
            forced_CarNumb = 0;
        }
        else
        {
            forced_CarNumb++;
        }
        
    }

    int forced_CarNumb;

	public void OK()

    {
        // Restores normal time scale, InterimScreen's car camera and the game-over canvas
        // underneath, then unloads the CarUnlocked scene that holds this popup.
        Time.timeScale = 1;
        RALVENIXGameConstants.CarUnlockBlip = true;
        CarToDisplay.SetActive(false);
        
        if (InterimScreen.instance != null)
        {
            InterimScreen.instance.carCamera.SetActive(true);
        }
        
        if (SceneManager.GetActiveScene().name == "GameOver")
        {
            GameOver._inst.gameOverCanvas.SetActive(true);
        }


        SceneManager.UnloadSceneAsync("CarUnlocked");


    }

    public void DriveNow()
    {

        // The balance is read through PlayerPrefs and written through P31Prefs; for example, a
        // balance of 500 and a car worth 300 stores 200.
        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_COINBALANCE) - (CarProperties._instance.Cars[CarNoToinstantiate].CoinValue));

        P31Prefs.setBool("CarIsUnlock_" + CarProperties._instance.Cars[CarNoToinstantiate]._CarName, true);

        PlayerPrefs.SetString("CurrentCar", CarProperties._instance.Cars[CarNoToinstantiate]._CarName);
        PlayerPrefs.Save();
        // Makes the Car "UNLOCK"
        CarProperties._instance.Cars[CarNoToinstantiate]._IsCarUnlocked = true;
        LevelDataManager.instance.LoadNextLevel(GameManager.gameManager.nextLevelNumber);
    }

    IEnumerator StartLevelDelayedMain()
    {
        yield return new WaitForSeconds(0.01f);
        Application.LoadLevelAsync(0);
    }

    public void Home()
    {
        FindObjectOfType<LevelEnd>().Home();
    }

    #region Starting the Scene 
    public void StartLevel(string levelNo)
    {

        Application.LoadLevelAdditive("Loading");

        print("added loading scene");

        RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
        StartCoroutine("StartSceneCo", levelNo);

    }

    IEnumerator StartSceneCo(string levelno)
    {
        int i = UnityEngine.Random.Range(0, 2);
        yield return new WaitForSeconds(0.1f);
        
        if (i == 0)
        {
            // Random.Range with int bounds excludes the max, so i is 0 or 1, picking the day or
            // dusk road-signs scene about half the time each; this single-mode load replaces the
            // open scenes before the level is added on top.
            SceneManager.LoadScene("roadsigns");
        }
        else
        {
            SceneManager.LoadScene("roadsigns_dusk");
        }
        SceneManager.LoadScene(levelno, LoadSceneMode.Additive);

    }
    #endregion



}
