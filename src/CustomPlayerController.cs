/*
 * Handles the player car's triggers and collisions. Slow zones scale the speed multiplier, and
 * pedestrian triggers flag a pedestrian loss. Counted collisions lower GameManager.currentDamage,
 * which counts down from maxDamage. Two timers limit how often damage can be counted:
 * canTakeDamage is cleared for 0.7 seconds and readyToCollide for 1 second. Warning text is shown
 * on the first hit and at one point left, and the game is lost when the count reaches 0.
 */
using UnityEngine;
using System.Collections;

public class CustomPlayerController : MonoBehaviour {

	bool blinked ;
	Rigidbody myRigidbody;
	string firstWarning;
	string lastWarning;
	string[] firstWarningTexts=new string[]{	"Uh, did someone pay you to kill me?",
		"A traffic jam - that's what your crash did!",
		"Did you forget your glasses this morning?",
		"I'm happy we didn't run over anyone!",
	"Such a maniac! Watch out fella!",
	"Oh boy, that crash is gonna cost me business!",
	"Continue crashing, & no pizza for you!",
	"Mix drinks and you end up crashing! Watch out.",
	"Are you blind? oh wait, just silly!",
	"Who gave you this license?"
	};
	string[] lastWarningTexts=new string[]{	"Argh, the car is damaged! One more & gone!",
		"Shoot, another crash and we're done!",
		"Let's just ask the cops to follow us now?",
		"You just screwed up your last chance!",
		"Don't blame me if you have to start over!",
		"Great, do that again and lose your life!",
		"The cops are going to bust us next!",
		"Yeah, this was the last crash allowed.",
		"Wear your glasses! It's your last chance!",
		"The cops are on guard now. Be careful."
	};
	/// <summary>
	/// Cleared for 0.7 seconds by every collision that passes the Street, combo and game-state
	/// checks, even when no damage is then counted.
	/// </summary>
	bool canTakeDamage=true;
	VehicleControl myVehicle;

	[HideInInspector]public bool noDamage=true;


	/// <summary>
	/// Cleared for 1 second after damage is counted; Collide restores it.
	/// </summary>
	bool readyToCollide=true;

	// Use this for initialization
	void Start () {
		myVehicle=GetComponent<VehicleControl>();
		if(GameManager.gameManager!=null){
			// Both branches pick one random line from each array.
			if(GameManager.gameManager.CompanionSelect.justin==true){
				firstWarning=firstWarningTexts[Random.Range(0,firstWarningTexts.Length)];
				lastWarning=lastWarningTexts[Random.Range(0,lastWarningTexts.Length)];
			}else{
				firstWarning=firstWarningTexts[Random.Range(0,firstWarningTexts.Length)];
				lastWarning=lastWarningTexts[Random.Range(0,lastWarningTexts.Length)];
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		// The O key moves the car to the current parking spot's position.
		if(Input.GetKeyDown(KeyCode.O)){
			 transform.position = GameManager.gameManager.allParkings[GameManager.gameManager.currentParkingNumber].transform.position;
		}
	
	}

	void OnTriggerEnter(Collider other){

		// Handled before the early returns below, so slow zones work in every scene. OnTriggerExit
		// restores the multiplier to 1.
		if(other.gameObject.tag=="slow"){
			myVehicle.speedMultiplier=0.45f;
		}
			// The rest of the trigger handling is skipped in build index 0 and while the "First
			// Time" pref is 1.
			if (Application.loadedLevel == 0) {
				return;
			}
			if (PlayerPrefs.GetInt ("First Time") == 1) {
				return;
			}

		if(UIManager.ui!=null && UIManager.ui.brakeButton!=null){
			UIManager.ui.brakeButton.gameObject.SetActive(true);
		}



		blinked=true;

		// A pedestrian trigger zeroes the damage count without setting GAMELOSE here. The flag
		// instead delays the loss by 0.5 seconds on the next counted collision. When
		// currentParkingNumber is above 0, the car is also stopped and turned to match the current
		// parking spot.
		if(other.gameObject.tag=="Pedestrian"){

				GameManager.gameManager.currentDamage=0;
				RALVENIXGameConstants.gameOverByPedestrian = true;
			if (GameManager.gameManager.currentParkingNumber > 0) {
				GetComponent<Rigidbody> ().velocity = Vector3.zero;
				GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;

				transform.eulerAngles = GameManager.gameManager.allParkings [GameManager.gameManager.currentParkingNumber].transform.eulerAngles;
			}

		}

	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.tag=="slow"){
			myVehicle.speedMultiplier=1;
		}
	}

	void OnCollisionEnter(Collision other){

		// Street contacts, an active combo purchase and any state other than INGAME all leave
		// damage unchanged. With no GameManager, the state check is skipped.
		if (other.collider.tag == "Street") {

			return;
		}

		if (GameConstants.ComboPurchased) {
			return;
		}

		if(GameManager.gameManager!=null && GameManager.gameManager.currentGameState!=GameManager.AllGameStates.INGAME){
			return;
		}

		if(GameManager.gameManager!=null){
			GameManager.gameManager.ignoredRule=false;
		}

		if(canTakeDamage==true){
			canTakeDamage=false;
			Invoke("CanTakeDamage" ,0.7f);

			if(readyToCollide){
				if(GameManager.gameManager==null){
					return;
				}

				if(noDamage){
					if(RALVENIXGameConstants.CurrentCar=="Sedan" || RALVENIXGameConstants.CurrentCar=="Taxi"||RALVENIXGameConstants.CurrentCar=="CopCar"){
						noDamage = false;
						return;
					}
				}

				

				if(GameManager.gameManager!=null){
					// One hit costs one point of damage, raises the city damage counter and sets
					// the notification time to 5.
					GameManager.gameManager.currentDamage--;
					GameConstants.citydamage++;

					GameManager.gameManager.notificationTime = 5;
				}

				noDamage = true;

				if(other.gameObject.tag=="Pedestrian"){
					Debug.Log ("Normal Pedestrain");
					other.gameObject.SetActive(false);
				}else if(other.gameObject.tag=="Pedestrian_mobile"){
					// A mobile pedestrian's collider must sit two levels below the object being
					// hidden.
					other.transform.parent.parent.gameObject.SetActive(false);
					Debug.Log ("Mobile Pedestrain");
				}




				// Warnings appear only while the "Level5" pref is below 1. For example, with
				// maxDamage 3, the first hit leaves 2 and shows firstWarning, and the second
				// leaves 1 and shows lastWarning. With maxDamage 2 both tests match 1, and the
				// else-if shows firstWarning.
				if (PlayerPrefs.GetInt ("Level5", 0) < 1) {

					if (GameManager.gameManager.currentDamage == GameManager.gameManager.maxDamage - 1) {

						UIManager.ui.ShowNotificationPanel (firstWarning, false);

	
					} else if (GameManager.gameManager.currentDamage == 1) {
						UIManager.ui.ShowNotificationPanel (lastWarning, false);

					}
				}

					UIManager.ui.UpdateDamage ();

					GameManager.gameManager.ignoredRule = false;


					// The game is lost once the count is 0 or less, unless revive is on. The loss
					// is delayed by 0.5 seconds when a pedestrian trigger set the flag.
					if (GameManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn) {

						if (!RALVENIXGameConstants.gameOverByPedestrian) {
							GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
						} else {


							StartCoroutine (DelayLoseForFallingDown ());
						}
						print ("death from here");


					}

					readyToCollide = false;
					Invoke ("Collide", 1);

					// Hits on objects tagged "ai" are reported to GameManager.
					if (other.gameObject.tag == "ai") {
						GameManager.gameManager.gotHitwithAi = true;

					}
				}
		}
	}

	IEnumerator DelayLoseForFallingDown(){
		yield return new WaitForSeconds (0.5f);
		GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
	}

	void CanTakeDamage(){
		canTakeDamage=true;
	}

	void Collide(){
		readyToCollide=true;
	}
}
