using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChapterStatus : MonoBehaviour {

	public string playerprefs_name;
	public GameObject lockImage;
	public GameObject starImage;
	public GameObject toast;
	public Text[] lockcondition;

	public GameObject blip;

	public int totalStarsForThisChapter = 60;
	private int _totalstars;
	public GameObject lockStatus;
	private int stars_required;
	private int Stars_achived;
	private bool isLicence;


	public GameObject lockStar;

	// Use this for initialization
	void Start () {
		// isLicence is never set here, so this branch always runs.
		if (!isLicence) {
			if (PlayerPrefs.GetInt (playerprefs_name) == 1) {
				lockImage.SetActive (false);
				// Stars_achived is never assigned here, so this shows 0/total.
				lockcondition [0].text = string.Concat (Stars_achived.ToString (), "/", totalStarsForThisChapter);
				starImage.SetActive (true);
				if (lockStar != null) {
					lockStar.SetActive (false);
				}
				// Only the chapter with this key hides lockStatus.
				if (playerprefs_name == "unlockFree") {
					lockStatus.SetActive (false);
				}
			} else { 
				lockImage.SetActive (true);
				starImage.SetActive (false);
				// Free drive needs the stars at which a won level offers it; no other chapter
				// names a star requirement, so it shows 0.
				if (playerprefs_name == "unlockFree") {
					stars_required = RALVENIXGameConstants.FreeDriveUnlockStarCount;
				}
				lockcondition [1].text = "NEED " + stars_required;
				lockcondition [0].text = stars_required.ToString ();
				if (lockStar != null) {
					lockStar.SetActive (true);
				}
			}

			toast.SetActive (false);
		} else {
			lockcondition [0].text = string.Concat (Stars_achived.ToString (), "/", totalStarsForThisChapter);
		}

	}

	void OnEnable(){
	}

	void OnDisable(){
	}
	public void toastedMsg(){
		if (PlayerPrefs.GetInt (playerprefs_name) != 1) {
			// Prevents stacking toasts while one is showing.
			if (!isToastShowing) {
				StartCoroutine ("showtoast", 1.0f);
			}
			print (playerprefs_name);
		}
	}

	bool isToastShowing = false;
	IEnumerator showtoast(float time){
		toast.SetActive (true);
		isToastShowing = true;
		yield return new WaitForSeconds (time);
		toast.SetActive (false);
		isToastShowing = false;
		StopCoroutine ("showtoast");
	}



	public void HideToast()
	{
		// Stops a waiting showtoast before clearing the flag, so a new toast is not hidden early.
		StopCoroutine ("showtoast");
		isToastShowing = false;
		toast.SetActive (false);
	}

}
