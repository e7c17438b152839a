/*
 * Decides when the car counts as parked in this spot and reports it to the GameManager through
 * Parked. fullParked takes one of several tests: a reverse-facing one, License mode needing checks
 * equal to 4, Academy mode needing at least 1, or checkpoint spots needing exactly 1. While its
 * test holds, it waits 0.1 seconds and starts itself again, which makes it poll. The class reads
 * checks and noVelo but only ever assigns noVelo, and only to false. In all branches except end
 * checkpoints, a report also animates the camera button and switches once to the normal camera.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainParker : MonoBehaviour {

private int checkpoints;

/// <summary>
/// fullParked compares this with 4, or with 1 for Academy and checkpoint spots.
/// </summary>
public int checks;
public int cargoChecks;
public bool noVelo = false;
public int myParkingNumber;
public int notificationTimer = 5;
public string notificationText;

public bool CheckDirection;
public bool checkDirection2 = false;
public bool checkDirection3 = false;
public bool reverseDirection = false;
public bool canToggleCam = false;
private bool hasToggledCam;
public int	minAngle;
public int maxAngle;


public GameObject cameraBtn;

    public bool _checkpoint;


	public bool isEndSpot;
	public bool showReversePointer;
	public GameObject tickMark, reversePoint, refrence_for_compass;
	GameManager gm;
	public GameObject myCheckPoint;

	/// <summary>
	/// Set in Awake when a camera button was assigned, so that Update can fetch camButton2 if that
	/// reference is later lost.
	/// </summary>
	public bool hadBlinkAnimation = false;
	/// <summary>
	/// Makes sure CarCameras.NormalCam is called at most once for each spot.
	/// </summary>
	bool changedCam;
	// Use this for initialization
	void Start () {
		if(GameObject.Find("Game Manager"))
        {
            gm = GameObject.Find("Game Manager").GetComponent<GameManager>();

        }
        else
        {
            Debug.LogError("Main Parker cannot find the Game Manager.");
        }
	}
	
	void ShowRevMark(){
		if(showReversePointer && reversePoint!=null){
		}
	}
	 
	void Awake(){
		if(cameraBtn != null ){
			hadBlinkAnimation = true;
		}

		if(transform.FindChild("CheckPoint") != null){
			myCheckPoint = transform.FindChild("CheckPoint").gameObject;
		}
		// Checkpoint spots turn off the child's Animator, and Update then sets the child's
		// rotation directly.
		if(_checkpoint && myCheckPoint != null){
			myCheckPoint.GetComponent<Animator>().enabled = false;
		}
	}

	public IEnumerator fullParked(){
			
			float angle = 0;
			if(GameManager.gameManager.myCarRigidbody != null)
			{
				angle = GameManager.gameManager.myCarRigidbody.gameObject.transform.eulerAngles.y;
			}
			if (reverseDirection) {
				// The dot product of the two forward vectors is -1 when the car faces exactly
				// opposite the spot. Below -0.8 means the two directions are more than about 143
				// degrees apart.
				float direction = Vector3.Dot(GameManager.gameManager.myCarRigidbody.transform.forward, this.transform.forward);
							if(direction < -.8f  && checks == 4 && !_checkpoint){
								if(noVelo ){
								gm.notificationTime = notificationTimer;
								gm.Parked(myParkingNumber, notificationText, false);
								
								if(canToggleCam){
									UIManager.ui.NormalCam();
									canToggleCam = false;
								}
								if(cameraBtn != null ){ 
								print ("forced back cam from here");
								if (!changedCam) {
									 Camera.main.GetComponent<CarCameras>().NormalCam();
									changedCam = true;
								}
								
								cameraBtn.GetComponent<Animator>().enabled = true;
								cameraBtn.GetComponent<Animator>().Play("reverse cam anim");
								cameraBtn.SendMessage("StartIenumeratoe");
								}
								noVelo = false;
								}
							
								// Polling goes on only while the opposite-facing test holds, and
								// the coroutine ends once it fails.
								yield return new WaitForSeconds (.1f);
								StartCoroutine(fullParked());
							
							}
			}
			else if(checks == 4 && !_checkpoint && RALVENIXGameConstants.GameMode == "License")
			{
				if(noVelo ){
					gm.notificationTime = notificationTimer;
					gm.Parked(myParkingNumber, notificationText, false);
					
					if(canToggleCam){
							canToggleCam = false;
							// Here the camera switch waits 1 second through Invoke, while the
							// reverse branch switches at once.
							Invoke("ToggleCam", 1f);
                        }
                        if (cameraBtn != null)
                        {
                            print("forced back cam from here");
							if (!changedCam) {
								 Camera.main.GetComponent<CarCameras>().NormalCam();
								changedCam = true;
							}

							cameraBtn.GetComponent<Animator>().enabled = true;
							cameraBtn.GetComponent<Animator>().Play("reverse cam anim");
							cameraBtn.SendMessage("StartIenumeratoe");
						}
                        noVelo = false;						
				}
				
				yield return new WaitForSeconds(.1f);
				StartCoroutine(fullParked());
			}else
			if(checks >=1 && !_checkpoint && RALVENIXGameConstants.GameMode == "Academy")
			{
				if(noVelo ){
					gm.notificationTime = notificationTimer;
					gm.Parked(myParkingNumber, notificationText, false);
					
					if(canToggleCam){
							canToggleCam = false;
							Invoke("ToggleCam", 1f);
                        }
                        if (cameraBtn != null)
                        {
                            print("forced back cam from here");
							if (!changedCam) {
								 Camera.main.GetComponent<CarCameras>().NormalCam();
								changedCam = true;
							}

							cameraBtn.GetComponent<Animator>().enabled = true;
							cameraBtn.GetComponent<Animator>().Play("reverse cam anim");
							cameraBtn.SendMessage("StartIenumeratoe");
						}
                        noVelo = false;						
				}
				
				yield return new WaitForSeconds(.1f);
				StartCoroutine(fullParked());
			}
			else
			if(_checkpoint && checks == 1){
				if(isEndSpot){
					Vector3 vel = gm.myCarRigidbody.velocity;
					// End spots need a speed under 0.4 units per second, so 0.3 reports while 0.5
					// keeps polling.
					if(vel.magnitude < 0.4f ){
						Debug.Log("touch down");
						gm.notificationTime = notificationTimer;
						gm.Parked(myParkingNumber, notificationText, true);
						if(canToggleCam){
	                        canToggleCam = false;
							Invoke("ToggleCam", 1f);
                        }
					}
					
					yield return new WaitForSeconds(.1f);
					StartCoroutine(fullParked());
				}else if(!isEndSpot){

				// Intermediate checkpoints report at once, with no speed test, and stop after one
				// pass instead of polling.
				if(tickMark != null){
					tickMark.SetActive(true);
					tickMark.SendMessage("showTickMark");
				}
					if(cameraBtn != null){
						print ("forced back cam from here");
						if (!changedCam) {
						Camera.main.GetComponent<CarCameras>().NormalCam();						
						changedCam = true;
						}

						cameraBtn.GetComponent<Animator>().Play("pingpong2");
						cameraBtn.SendMessage("StartIenumeratoe");
					}
					gm.notificationTime = notificationTimer;
						gm.Parked(myParkingNumber, notificationText, true);
						if(canToggleCam){
	                        canToggleCam = false;
							Invoke("ToggleCam",1f);
                        }
					yield return null;

				}		
			}
	}

	/// <summary>
	/// Parks on one speed check that is stricter than the end-spot limit: under 0.1, so 0.05 parks
	/// and 0.2 does not. The camera button is animated either way.
	/// </summary>
	public void SingleColliderPark(){
		// gm is looked up here in case Start has not set it yet.
		if (gm == null) {
			gm = GameObject.Find("Game Manager").GetComponent<GameManager>();
		}
		if (gm.myCarRigidbody.velocity.magnitude < .1f) {
			Debug.Log ("touch down");
			gm.notificationTime = notificationTimer;
			gm.Parked (myParkingNumber, notificationText, true);
			if (canToggleCam) {
				canToggleCam = false;
				Invoke ("ToggleCam", 1f);
			}


		}
		if (cameraBtn != null) {
			print ("forced back cam from here");
			if (!changedCam) {
				Camera.main.GetComponent<CarCameras>().NormalCam();
				changedCam = true;
			}
					

			cameraBtn.GetComponent<Animator> ().enabled = true;
			cameraBtn.GetComponent<Animator> ().Play ("reverse cam anim");
			cameraBtn.SendMessage ("StartIenumeratoe");
		}
	}

	IEnumerator stopanim(){
		yield return new WaitForSeconds(5);
		cameraBtn.GetComponent<Animator> ().StopPlayback();
	}

	public void AIwin(){
		// A loss is set only while the level has not ended, so a finished result is kept.
		if(!GameManager.levelEnd){
		gm.currentGameState = GameManager.AllGameStates.GAMELOSE;
		} 
	}
	Transform target;

	void Update(){
		// The vehicle is looked up only while target is still null.
		if(target == null){
			target = FindObjectOfType<VehicleControl>().transform;
		}
		if(_checkpoint){ 
				var lookPos = Camera.main.transform.position;
				// Flattening the height limits the checkpoint's rotation to a turn about the
				// vertical axis.
				lookPos.y = this.transform.position.y;
				var rotatio = Quaternion.LookRotation(lookPos - this.transform.position);
				// Slerp clamps its factor to 1, and at 60 frames per second 500 * 0.0167 ≈ 8.3, so
				// the child snaps to face the camera. It starts from this object's rotation, not
				// from the child's.
				myCheckPoint.transform.rotation = Quaternion.Slerp (this.transform.rotation, rotatio, 500 * Time.deltaTime);
		}
		if(hadBlinkAnimation && cameraBtn == null && UIManager.ui != null){
			cameraBtn = UIManager.ui.camButton2.gameObject;
		}
		if(reverseDirection){
			float direction = Vector3.Dot(GameManager.gameManager.myCarRigidbody.transform.forward, this.transform.forward);
			Debug.Log("Park " + direction);
		}
	}
	/// <summary>
	/// Called through Invoke one second after a report.
	/// </summary>
	void ToggleCam(){
		UIManager.ui.NormalCam();
	}

	public void checkCargoCount(){
	}
}
