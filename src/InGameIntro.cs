/*
 * Shows a series of intro pages before a level, filling in the current level's intro text and the
 * chosen character's portrait. Awake leaves only the first page visible. Each Continue call moves
 * on by one page. Once it passes the last page, it starts the car cameras, hides the intro and
 * sets the ad banner for the City scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InGameIntro : MonoBehaviour {

	public GameObject[] allPages;
	/// <summary>
	/// Index of the page currently shown. It starts at 0, which is the page Awake activates.
	/// </summary>
	private int pageCounter;

	public Image characterImage;
	public Text levelIntroText;
	public Sprite[] characterImages;
	public string[] levelIntroTexts;

	void Awake(){
		for (int i = 0; i < allPages.Length;i++){
			allPages [i].SetActive (false);
			allPages [0].SetActive (true);
		}
	}

	// Use this for initialization
	void Start () {

		if (levelIntroTexts.Length > 0) {
			Debug.Log ("thisLevelNumber " + GameManager.gameManager.thisLevelNumber);
			// Level numbers start at 1 and the array starts at 0, so level 3 reads
			// levelIntroTexts[2]. The array needs at least thisLevelNumber entries.
			levelIntroText.text = levelIntroTexts [GameManager.gameManager.thisLevelNumber-1];
		}
		// Each character name maps to a fixed slot in characterImages. Any other name leaves the
		// sprite unchanged.
		switch (RALVENIXGameConstants.CurrentlyChosenCharacter) {
		case "Amelia":
			characterImage.sprite = characterImages [0];
			break;
		case "Daniel":
			characterImage.sprite = characterImages [1];
			break;
		case "Emma":
			characterImage.sprite = characterImages [2];
			break;
		case "Jason":
			characterImage.sprite = characterImages [3];
			break;
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void Continue(){
		// With 3 pages, the first two calls show pages 1 and 2. The third call sets pageCounter to
		// 3, hides every page and reaches the end branch below.
		pageCounter++;
		for(int i = 0; i < allPages.Length; i++){
			allPages [i].SetActive (false);
			if (i == pageCounter) {
				allPages [i].SetActive (true);
			}
			if (FindObjectOfType<Cars> () != null) {
				if (FindObjectOfType<Cars> ().carName == "Bmw_PoliceCar" || FindObjectOfType<Cars> ().carName == "Lamborghini_PoliceCar") {
					FindObjectOfType<Cars> ().PoliceSiren.Play ();
				}
			}
		}
		if (pageCounter == allPages.Length) {
			Camera.main.GetComponent<CarCameras> ().StartCam ();
			this.gameObject.SetActive (false);
			string sceneName = SceneManager.GetActiveScene().name;
			Debug.Log ("OnLevelWasLoaded sceneName "+sceneName);
			// The banner changes only in the City scene: IsInGameBannerOn 0 hides it and 1 shows
			// it. Other values or scenes leave it as it is.
			if(sceneName == "City" && RALVENIXGameConstants.IsInGameBannerOn == 0){
				Debug.Log ("OnLevelWasLoaded sceneName "+sceneName+ " hide banner");
				RALVENIXAdHelper.ToggleBanner(false);
			}else if(sceneName == "City" && RALVENIXGameConstants.IsInGameBannerOn == 1){
				Debug.Log ("OnLevelWasLoaded sceneName "+sceneName + " show banner");
				RALVENIXAdHelper.ToggleBanner (true);
			}
		}
	}
}
