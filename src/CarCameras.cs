/*
 * Positions and aims a follow camera on the player's vehicle and switches between its views.
 * Start, or Update once a VehicleControl appears, takes that vehicle as the target, adds a
 * gravity-free Rigidbody with frozen rotation to the camera, and restores the view stored in the
 * static GameConstants.camCounter. Each Update then eases the camera's yaw and height toward the
 * target, backs it off by distance, and aims it at a point above the target. NormalCam and BackCam
 * change the shared flags isBackCam, isFarCam and overrideCam, the counter and the Cars view, and
 * StartCam must be called to end the opening 160-degree view. The Lerp coroutines step height,
 * distance or pitchAngle toward a value over time.
 */
using UnityEngine;
using System.Collections;

public class CarCameras : MonoBehaviour {

	/// <summary>
	/// Switched to Interior by InteriorCam and back to SmoothLookAt by BackCam; Update itself does
	/// not branch on it.
	/// </summary>
	public Cameras mycamera;
	public enum Cameras{
		SmoothLookAt,
		MouseOrbit,
		FixedTo,
		Map,
		Temp,
		Interior,
		Near,
		Interior2
	}
	
	public enum VehicleTypes{
		BUS,
		ASTON,
		SPORTS,
		SUV1,
		SUV2,
		CAR,
		NISSAN,
		ROLLS
	}

	// The target we are following
	public Transform target;
	
	// The distance in the x-z plane to the target
	public float distance;
	// the height we want the camera to be above the target
	public float height ;
	/// <summary>
	/// Added to the target's yaw to get the wanted camera yaw: 0 keeps the camera behind the
	/// vehicle, 180 puts it in front looking back, and 160 is forced every frame until CamReady
	/// runs.
	/// </summary>
	public float yawAngle = 0;
	/// <summary>
	/// Not an angle in degrees: Update adds it with height to the target's y to get the look-at
	/// point, so height 1.8 and pitchAngle -1.5 aim 0.3 units above the target's pivot.
	/// </summary>
	public float pitchAngle = 0;	
	
	/// <summary>
	/// Multiplied by Time.deltaTime to give the fraction of the remaining gap closed per frame;
	/// with 3 at 50 frames per second the yaw closes 6 percent of the gap each frame, and
	/// heightDamping works the same way for the camera's y.
	/// </summary>
	public float rotationDamping;
	public float heightDamping;

	[HideInInspector]
	public bool dampFixedCamera;

	[HideInInspector]
	public bool mouseOrbitFixedCamera;
	[HideInInspector]
	public bool driverView;

	private float xSpeed = 10f;
	private float ySpeed = 10f;
	private float yMinLimit;
	private float yMaxLimit = 50f;
	[HideInInspector]
	public float distanceMin = 4f ;
	[HideInInspector]
	public float distanceMax = 30f ;
	[HideInInspector]
	public float x;
	[HideInInspector]
	public float y;
	
	float mouseDamping = 10f ;
	float dampingTime = 1f ;
	[HideInInspector]
	public bool isWaiting = true;
	float waitTime = 1f;
	
	float currentYawRotationAngle ;
	float wantedYawRotationAngle ;
	
	float currentHeight;
	float wantedHeight;
	
	float deltaPitchAngle ;
	
	Vector3 deltaMovement;
	Vector3 oldVelocity ;
	Vector3 deltaVelocity;
	Vector3 velocity;
	Vector3 accel;
	float centrifugalAccel;
	Vector3 delta =  Vector3.zero;
	Vector3 lastPos = Vector3.zero;

	float resetCam;
	Vector3 newpos;
	Vector3 oldpos;

	bool isFreeLevel;

	[HideInInspector]
	public Transform myTransform;

	[HideInInspector]
	public Transform mtarget;
	Quaternion rotation;
	/// <summary>
	/// Read at the end of NormalCam and BackCam, which set yawAngle to 0 when it is true and 180
	/// when it is false.
	/// </summary>
	public bool isBackCam;
	
	public enum CameraPoses{
		back,
		reverse,
		front,
		near
	}
	
	public CameraPoses curPos;
	public VehicleTypes curVehicleType;
	bool longVehicle;
	RaycastHit hit;
	float distanceTowall = 0;
	public float wallDistanceOffset = 0;
	public bool canUseFrontCamera;
    public bool reverthecam;
	public bool demoCam;
    [HideInInspector]
    public Rigidbody rigidbody;
	[HideInInspector]
	public Rigidbody targetRigidbody;
	/// <summary>
	/// Set true together with the interior view and false for every other view chosen in this
	/// class.
	/// </summary>
	public bool overrideCam;
	[HideInInspector]
	public bool allowMovement;
	float startTime;
	bool cameraReset;
	public bool enableAutocam;
	bool _backcam;
	private float offset;
	private bool isBigVehicle;
	public bool startUpdatingCamera;
	private bool startDamping;
	/// <summary>
	/// False until CamReady runs; while false, Update forces the 160-degree yaw and a fixed height
	/// and pitchAngle, in both the normal and far branches.
	/// </summary>
	private bool isCamReady;
	/// <summary>
	/// When true, Update skips the per-vehicle presets, so distance, height and pitchAngle keep
	/// whatever values they last had; set by the far views and cleared at the start of BackCam.
	/// </summary>
	private bool isFarCam;
	/// <summary>
	/// Skips all preset overrides in Update; NormalCam and BackCam also use it to pick a close
	/// front view with set height and pitchAngle.
	/// </summary>
	public bool stopCameraUpdate;
	[HideInInspector]
	public bool isForcedBackCam;
	/// <summary>
	/// Set by NormalCam and cleared by the next BackCam, which then restores the view named by
	/// camCounter instead of advancing the counter.
	/// </summary>
	private bool saveFrontCamPos;

	// Use this for initialization
	public void Start () {

		print ("Current Car "+ PlayerPrefs.GetString ("CurrentCar","Tank"));
        // A stored name of Sedan, MonsterTruck, Taxi or SwatTruck counts as CAR, and so does no
        // stored name at all, since the first check then falls back to "Sedan"; any other name
        // counts as BUS.
        if (PlayerPrefs.GetString("CurrentCar", "Sedan") == "Sedan" ||
            PlayerPrefs.GetString("CurrentCar", "MonsterTruck") == "MonsterTruck" ||
            PlayerPrefs.GetString("CurrentCar", "Taxi") == "Taxi" ||
            PlayerPrefs.GetString("CurrentCar", "SwatTruck") == "SwatTruck")
		{
			curVehicleType = VehicleTypes.CAR;
		} else {
			curVehicleType = VehicleTypes.BUS;
		}
		MonoBehaviour.print ("Current Car in game " + PlayerPrefs.GetString ("CurrentCar", "Tank"));
        isBackCam = true;
        distance = 6;
        Camera.main.nearClipPlane = 1f;

        if (GameObject.Find("free") != null)
        {
            isFreeLevel = true;

        }
		if (!GameConstants.constants.isHighEnd ())
			Camera.main.farClipPlane = 200;
		else
			Camera.main.farClipPlane = 110;
		canUseFrontCamera = false;
        if (canUseFrontCamera)
        {
            curPos = CameraPoses.reverse;
        }
        // Here the target is picked up only outside time-trial and multi-parking levels; Update
        // keeps looking for a VehicleControl while target is null outside multi-parking levels, so
        // time-trial levels get their target there.
        if (!GameManager.gameManager.isTimetrial && FindObjectOfType<VehicleControl>() != null && !GameManager.gameManager.multiParkingLevel)
        {
            target = FindObjectOfType<VehicleControl>().transform;
            Vector3 angles = transform.localEulerAngles;
            x = angles.y;
            y = angles.x;
            // The added Rigidbody has gravity off and rotation frozen so physics does not drop or
            // spin the camera while Update moves its transform directly.
            gameObject.AddComponent<Rigidbody>();
            rigidbody = GetComponent<Rigidbody>();
            rigidbody.useGravity = false;
            if (rigidbody != null)
            {
                rigidbody.freezeRotation = true;
            }
        }
		myTransform = transform;

		if (target != null && target.GetComponent<Rigidbody>() != null) {
			targetRigidbody = target.GetComponent<Rigidbody>();
		}
        // camCounter maps to views: 0 normal behind, 1 interior with overrideCam, 2 bonnet, 3 far
        // with isFarCam, 4 normal facing back. With an interior point, BackCam leaves the counter
        // on the value that selects the view it just showed, so a reload reopens that view.
        if (GameObject.FindObjectOfType<Cars>() != null) {
            if (GameConstants.camCounter == 1)
            {
                GameObject.FindObjectOfType<Cars>().currentCamPos = Cars.allCamPos.interior;
                overrideCam = true;
                isBackCam = false;
            }
            else if (GameConstants.camCounter == 2)
            {
                overrideCam = false;
                GameObject.FindObjectOfType<Cars>().currentCamPos = Cars.allCamPos.bonet;
            }
            else if (GameConstants.camCounter == 3)
            {
                GameObject.FindObjectOfType<Cars>().currentCamPos = Cars.allCamPos.far;
                overrideCam = false;
                isBackCam = true;
                isFarCam = true;
            }
            else if (GameConstants.camCounter == 4)
            {
                GameObject.FindObjectOfType<Cars>().currentCamPos = Cars.allCamPos.normal;
                overrideCam = false;
                isBackCam = false;
            }
            else if (GameConstants.camCounter == 0)
            {
                GameObject.FindObjectOfType<Cars>().currentCamPos = Cars.allCamPos.normal;
                overrideCam = false;
                isBackCam = true;
            }
        }
	}
	/// <summary>
	/// After 2 seconds CamReady ends the opening view, and a second later EnableHUD raises the HUD
	/// show event, so the HUD appears about 3 seconds after this call.
	/// </summary>
	public void StartCam(){
		Invoke ("CamReady", 2);
	}
	private void CamReady(){
		isCamReady = true;
        yawAngle = 0;
		Invoke ("EnableHUD", 1);
		if (RALVENIXGameConstants.GameMode == "Academy" && GameManager.gameManager.thisLevelNumber == 1) {
			UIManager.ui.ShowNotificationPanel ("Follow Road Signs to earn more credits.", true);
		}
	}
	private void EnableHUD(){
		HUDManager.hudElementsShowEvent ();
	}
	// Update is called once per frame
	void Update () {

        // Same setup as Start, run on a frame where no target is set yet; once target is assigned
        // this block is skipped on later frames.
        if (target == null && !GameManager.gameManager.multiParkingLevel && FindObjectOfType<VehicleControl>() != null) {
            target = FindObjectOfType<VehicleControl>().transform;
            Vector3 angles = transform.localEulerAngles;
            x = angles.y;
            y = angles.x;
            gameObject.AddComponent<Rigidbody>();
            rigidbody = GetComponent<Rigidbody>();
            rigidbody.useGravity = false;
            if (rigidbody != null) {
                rigidbody.freezeRotation = true;
            }
            myTransform = transform;
            if (target.GetComponent<Rigidbody>() != null) {
                targetRigidbody = target.GetComponent<Rigidbody>();
            }
            if (GameConstants.camCounter == 1) {
                GameObject.FindObjectOfType<Cars>().currentCamPos = Cars.allCamPos.interior;
                overrideCam = true;
                isBackCam = false;
            } else if (GameConstants.camCounter == 2) {
                overrideCam = false;
                GameObject.FindObjectOfType<Cars>().currentCamPos = Cars.allCamPos.bonet;
            } else if (GameConstants.camCounter == 3) {
                GameObject.FindObjectOfType<Cars>().currentCamPos = Cars.allCamPos.far;
                overrideCam = false;
                isBackCam = true;
                isFarCam = true;
            } else if (GameConstants.camCounter == 4) {
                GameObject.FindObjectOfType<Cars>().currentCamPos = Cars.allCamPos.normal;
                overrideCam = false;
                isBackCam = false;
            } else if (GameConstants.camCounter == 0) {
                GameObject.FindObjectOfType<Cars>().currentCamPos = Cars.allCamPos.normal;
                overrideCam = false;
                isBackCam = true;
            }
        } 

		if (target == null) {
			return;
		}
		
		// Yaw uses LerpAngle so it takes the short way across 0/360: eased from 350 toward 10 it
		// moves through 0 rather than back through 180.
		wantedYawRotationAngle = target.eulerAngles.y + yawAngle;

		
		currentYawRotationAngle = myTransform.eulerAngles.y;
		wantedHeight = target.position.y + height;
		currentHeight = myTransform.position.y;

		currentYawRotationAngle = Mathf.LerpAngle (currentYawRotationAngle, wantedYawRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Only yaw goes into the rotation, so the camera does not roll or pitch with the vehicle
		// on slopes.
		Quaternion currentRotation = Quaternion.Euler (0, currentYawRotationAngle, 0);
		
		// The position starts at the target and is pushed back along the eased yaw at the end of
		// Update.
		myTransform.position = target.position;

		// Presets for each vehicle type and game mode are written every frame while
		// stopCameraUpdate and isFarCam are false, so any change made elsewhere to pitchAngle,
		// height or distance in these modes lasts only until the next Update.
		if (!stopCameraUpdate) {

			if (!isFarCam) {
				if (RALVENIXGameConstants.GameMode == "License" || RALVENIXGameConstants.GameMode == "FreeDrive") {
					if (curVehicleType == VehicleTypes.BUS) {
						// A new LerpDistance starts each frame and runs its first step at once
						// inside StartCoroutine; the preset below then overwrites distance, and
						// later steps resume after Update, so the next Update writes the preset
						// again before the position is computed.
						StartCoroutine (LerpDistance (0.67f, 5.5f));
						pitchAngle = -2.05f;
						height = 5.3f;
						distance = 13.84f;
					} else if (curVehicleType == VehicleTypes.ASTON) {
						StartCoroutine (LerpDistance (0.67f, 5.5f));
						pitchAngle = -1.5f;
						height = 1.8f;
						distance = 6f;
					} else if (curVehicleType == VehicleTypes.SPORTS) {
						StartCoroutine (LerpDistance (0.67f, 5.5f));
						pitchAngle = -1.5f;
						height = 1.8f;
						distance = 6f;
					} else if (curVehicleType == VehicleTypes.SUV1) {
						StartCoroutine (LerpDistance (0.67f, 5.5f));
						pitchAngle = -1.73f;
						height = 2.1f;
						distance = 6.3f;
					} else if (curVehicleType == VehicleTypes.SUV2) {
						StartCoroutine (LerpDistance (0.67f, 5.5f));
						pitchAngle = -2.05f;
						height = 4.5f;
						distance = 10.6f;
					} else if (curVehicleType == VehicleTypes.CAR) {
						StartCoroutine (LerpDistance (0.67f, 5.5f));
						pitchAngle = -2.05f;
						height = 4.5f;
						distance = 10.6f;
					} else if (curVehicleType == VehicleTypes.NISSAN) {
						StartCoroutine (LerpDistance (0.67f, 10f));
						pitchAngle = -1.5f;
						height = 1.8f;
						distance = 6f;
					} else if (curVehicleType == VehicleTypes.ROLLS) {
						StartCoroutine (LerpDistance (0.67f, 10f));
						pitchAngle = -1.62f;
						height = 2.1f;
						distance = 6.3f;
					}
				} else if (RALVENIXGameConstants.GameMode == "Academy") {
					if (curVehicleType == VehicleTypes.BUS) {
						StartCoroutine (LerpDistance (0.67f, 5.5f));
						pitchAngle = -2.05f;
						height = 5.3f;
						distance = 13.84f;
					} else if (curVehicleType == VehicleTypes.ASTON) {
						StartCoroutine (LerpDistance (0.67f, 5.5f));
						pitchAngle = -0.88f;
						height = 1.3f;
						distance = 5.5f;
					} else if (curVehicleType == VehicleTypes.SPORTS) {
						StartCoroutine (LerpDistance (0.67f, 5.5f));
						pitchAngle = -0.75f;
						height = 1.3f;
						distance = 5.5f;
					} else if (curVehicleType == VehicleTypes.SUV1) {
						StartCoroutine (LerpDistance (0.67f, 5.5f));
						pitchAngle = -1.14f;
						height = 1.79f;
						distance = 6.18f;
					} else if (curVehicleType == VehicleTypes.SUV2) {
						StartCoroutine (LerpDistance (0.67f, 5.5f));
						pitchAngle = -0.87f;
						height = 1.49f;
						distance = 5.29f;
					} else if (curVehicleType == VehicleTypes.CAR) {
						StartCoroutine (LerpDistance (0.67f, 10f));
						pitchAngle = -0.65f;
						height = 1.39f;
						distance = 5.5f;
					} else if (curVehicleType == VehicleTypes.NISSAN) {
						StartCoroutine (LerpDistance (0.67f, 10f));
						pitchAngle = -0.65f;
						height = 1.3f;
						distance = 5.5f;
					} else if (curVehicleType == VehicleTypes.ROLLS) {
						StartCoroutine (LerpDistance (0.67f, 10f));
						pitchAngle = -1.47f;
						height = 1.57f;
						distance = 5.6f;
					}
				}

				// Until CamReady the camera sits at 160 degrees around the vehicle, nearly in
				// front, lower for normal vehicles and higher for big ones; this runs after the
				// presets so it overrides them.
				if (!isCamReady) {
					yawAngle = 160;
					if (!isBigVehicle) {
						height = 1.5f;
						pitchAngle = -1.3f;
					} else {
						height = 2.5f;
						pitchAngle = -2.3f;
					}
				}
			} else {
				if (!isCamReady) {
					yawAngle = 160;
					if (!isBigVehicle) {
						height = 1.5f;
						pitchAngle = -1.3f;
					} else {
						height = 2.5f;
						pitchAngle = -2.3f;
					}
				}
			}

		}

		// Example: with eased yaw 90 and distance 6 the camera ends 6 units along -x from the
		// target; its y is then replaced by the eased height rather than the target's.
		myTransform.position -= currentRotation * Vector3.forward * distance;
		myTransform.position = new Vector3(myTransform.position.x, currentHeight, myTransform.position.z);
		myTransform.LookAt(new Vector3(target.position.x, target.position.y + height + pitchAngle, target.position.z));


	}

	/// <summary>
	/// Moves height from its current value, not from `from`, by one tenth of |from - to| every
	/// 0.025 seconds until it reaches or passes to; from 1 to 2 that is steps of 0.1 over about
	/// 0.25 seconds. Equal from and to, or a height already past to, ends it at once.
	/// </summary>
	public IEnumerator LerpHeight(float from,float to){
		float dif = Mathf.Abs (from - to);
		float fac = dif / 10;
		if (to > from) {
			while (height < to) {
				height += fac;
				yield return new WaitForSeconds (0.025f);
			}
		} else if (to < from) {
			while (height > to) {
				height -= fac;
				yield return new WaitForSeconds (0.025f);
			}
		}
	}

	/// <summary>
	/// Same stepping as LerpHeight but on distance and every 0.1 seconds; for 0.67 to 5.5 the step
	/// is 0.483, so starting from 0.67 it takes ten steps, about one second. If distance is already
	/// at or past to it ends without a step.
	/// </summary>
	public IEnumerator LerpDistance(float from,float to){
		
		float dif = Mathf.Abs (from - to);
		float fac = dif / 10;
		if (to > from) {
			while (distance < to) {
				distance += fac;
				yield return new WaitForSeconds (0.1f);
			}
		} else if (to < from) {
			while (distance > to) {
				distance -= fac;
				yield return new WaitForSeconds (0.1f);
			}
		}
	}
		
	/// <summary>
	/// Same stepping on pitchAngle every 0.025 seconds; since pitchAngle is a height offset, a
	/// change of 1 shifts the aim point by one unit.
	/// </summary>
	public IEnumerator LerpPitch(float from , float to){
		float dif = Mathf.Abs (from - to);
		float fac = dif / 10;
		if (to > from) {
			while (pitchAngle < to) {
				pitchAngle += fac;
				yield return new WaitForSeconds (0.025f);
			}
		} else if (to < from) {
			while (pitchAngle > to) {
				pitchAngle -= fac;
				yield return new WaitForSeconds (0.025f);
			}
		}
	}
			
	/// <summary>
	/// In the first 2 seconds after level load it only faces the target; from 2 to 5 seconds it
	/// turns toward it with Slerp, after 5 it snaps to face it, and in both later stages it drifts
	/// toward newpos by about 5 percent of the gap per second.
	/// </summary>
	public void RotateCamAround(){
		transform.LookAt (target);
		if (Time.timeSinceLevelLoad > 5) {
			transform.LookAt (target);
			transform.position = Vector3.Lerp (transform.position, newpos, 0.05f * Time.deltaTime);
		}

		else if (Time.timeSinceLevelLoad > 2) {
			Quaternion targetRotation = Quaternion.LookRotation (target.position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * 0.5f);
			transform.position = Vector3.Lerp (transform.position, newpos, 0.05f * Time.deltaTime);
		}
		// Every 5 seconds after resetCam, which starts at 0, the camera jumps to a random point
		// near the target and picks a new drift goal; Random.Range with ints excludes the max, so
		// x and z offsets run from -7 to 6 and heights from 2 to 4 or 1 to 4 units above.
		if (Time.timeSinceLevelLoad > resetCam + 5) {
			oldpos = new Vector3 (target.position.x + Random.Range (-7, 7), target.position.y + Random.Range (2, 5), target.position.z + Random.Range (-7, 7));
			transform.position = oldpos;
			newpos = new Vector3 (target.position.x + Random.Range (-7, 7), target.position.y + Random.Range (1, 5), target.position.z + Random.Range (-7, 7));
			resetCam = Time.timeSinceLevelLoad;
		}
		

	}
	/// <summary>
	/// Wraps an angle by at most one turn before clamping: 370 with limits -20 and 80 becomes 10,
	/// while 800 becomes 440 and then clamps to 80.
	/// </summary>
	static float ClampAngle(float angle, float min, float max) {
		if(angle < -360) {
			angle += 360;
		}else if(angle > 360) {
			angle -= 360;
		}
		return Mathf.Clamp (angle, min, max);
	}

	/// <summary>
	/// Toggles between a view facing back at the vehicle and the normal one behind: the first call,
	/// with isForcedBackCam false, sets it and clears isBackCam, and the next call undoes both. It
	/// also sets saveFrontCamPos so the following BackCam restores the stored view instead of
	/// advancing.
	/// </summary>
	public void NormalCam(){
		saveFrontCamPos = true;
		GameObject.FindObjectOfType<Cars>().currentCamPos = Cars.allCamPos.normal;
		overrideCam = false;
		if (!isForcedBackCam) {
			isForcedBackCam = true;
			GAHelper.LogEvent ("camera", "camera", "Reverse");
			isBackCam = false;

		} else {
			GAHelper.LogEvent ("camera", "camera", "Third Person");
			isForcedBackCam = false;
			isBackCam = true;
		}
		if (isBackCam) {
			yawAngle = 0;
		} else {
			// With stopCameraUpdate set, Update no longer writes presets, so this front view gets
			// its own values; pitchAngle ends at -0.5 whichever mode branch ran.
			if (stopCameraUpdate) {
				yawAngle = 180;
				if (GameConstants.constants.currentMode == GameConstants.Modes.City_test || GameConstants.constants.currentMode == GameConstants.Modes.Snow ||
				    GameConstants.constants.currentMode == GameConstants.Modes.Rain) {
					StartCoroutine (LerpDistance (0.67f, 7f));
					pitchAngle = 0f;
				} else {
					StartCoroutine (LerpDistance (0.67f, 5f));
					pitchAngle = -1.5f;
				}
				
				height = 1.8f;
				pitchAngle = -0.5f;
			} else {
				yawAngle = 180;
			}
		}
	}

	/// <summary>
	/// Advances or restores the view, then calls ChangeCamera so the vehicle's Cars component can
	/// apply currentCamPos; it starts by clearing isFarCam and leaving the interior mode set by
	/// InteriorCam.
	/// </summary>
	public void BackCam(){
		isFarCam = false;
		if (mycamera == Cameras.Interior) {
			mycamera = Cameras.SmoothLookAt;
		}
		// With the front camera allowed, poses cycle back to reverse to front and back again;
		// front parents the camera to the object named "Front view" and copies its position and
		// local rotation, while the others unparent it.
		if (canUseFrontCamera) {
			if (curPos == CameraPoses.back) {
				Debug.Log ("is came");
				isBackCam = true;
				curPos = CameraPoses.reverse;
				transform.parent = null;
			} else if (curPos == CameraPoses.reverse) {
				GameObject frontView = GameObject.Find ("Front view");
				transform.parent = frontView.transform;
				transform.position = frontView.transform.position;
				transform.localRotation = frontView.transform.localRotation;
				curPos = CameraPoses.front;
			} else {
				curPos = CameraPoses.back;
				isBackCam = false;
				transform.parent = null;
			}
		} else {
			print ("working here ++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++ " + GameConstants.camCounter);
			// Any BackCam press ends the reverse state from NormalCam, so the next NormalCam
			// starts from the reverse view again.
			isForcedBackCam = false;
			if (GameObject.FindObjectOfType<Cars> ().interiorPoint != null) {
				// Restore path after NormalCam: maps 1 to interior, 2 to bonnet, 3 to far and 0 to
				// normal without changing the counter, returning the player to the view they had
				// before NormalCam.
				if (saveFrontCamPos == true) {
					saveFrontCamPos = false;
					if (GameConstants.camCounter == 1) {
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.interior;
						overrideCam = true;
						isBackCam = false;
						GAHelper.LogEvent ("camera", "camera", "Dash");
					} else if (GameConstants.camCounter == 2) {
						overrideCam = false;
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.bonet;
						GAHelper.LogEvent ("camera", "camera", "Bonnet");

					} else if (GameConstants.camCounter == 3) {
						overrideCam = false;
						isBackCam = true;
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.far;
						GAHelper.LogEvent ("camera", "camera", "Far");
					} else if (GameConstants.camCounter == 0) {
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.normal;
						overrideCam = false;
						isBackCam = true;
						GAHelper.LogEvent ("camera", "camera", "Third Person");
					}
				} else {

					print ("working here ===============================================================" + GameConstants.camCounter);
					// With an interior point, the cycle is 0 dash, 1 bonnet, 2 far, 3 third
					// person, and then back to 0, so the next press shows dash again.
					if (GameConstants.camCounter == 0) {
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.interior;
						overrideCam = true;
						isBackCam = false;
						GAHelper.LogEvent ("camera", "camera", "Dash");
						GameConstants.camCounter = GameConstants.camCounter + 1;
						if (GameObject.FindObjectOfType<Cars> ().interiorPoint == null) {
							GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.normal;
							overrideCam = false;
							isBackCam = false;
							GameConstants.camCounter = 1;
						}

					} else if (GameConstants.camCounter == 1) {
						overrideCam = false;
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.bonet;
						GameConstants.camCounter = GameConstants.camCounter + 1;
						GAHelper.LogEvent ("camera", "camera", "Bonnet");

						if (GameObject.FindObjectOfType<Cars> ().interiorPoint == null) {
							GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.normal;
							overrideCam = false;
							isBackCam = true;
							GAHelper.LogEvent ("camera", "camera", "Dash");
							GameConstants.camCounter = 2;
						}

					} else if (GameConstants.camCounter == 2) {
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.far;
						overrideCam = false;
						isBackCam = true;
						isFarCam = true;
						GAHelper.LogEvent ("camera", "camera", "Far");
						GameConstants.camCounter = GameConstants.camCounter + 1;
						if (GameObject.FindObjectOfType<Cars> ().interiorPoint == null) {
							GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.bonet;
							overrideCam = false;
							isBackCam = false;
							GameConstants.camCounter += 1;
						}

					} else if (GameConstants.camCounter == 3) {
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.normal;
						overrideCam = false;
						isBackCam = true;
						GameConstants.camCounter = 0;
						GAHelper.LogEvent ("camera", "camera", "Third Person");

						if (GameObject.FindObjectOfType<Cars> ().interiorPoint == null) {
							GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.bonet;
							overrideCam = false;
							isBackCam = false;
							GameConstants.camCounter = 1;
						}
					}
				}
			} else {
				// Without an interior point the restore maps 0 and 2 to far and 1 and 3 to normal.
				if (saveFrontCamPos == true) {
					saveFrontCamPos = false;
					if (GameConstants.camCounter == 1) {
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.normal;
						overrideCam = false;
						isBackCam = true;
						GAHelper.LogEvent ("camera", "camera", "Third Person");

					} else if (GameConstants.camCounter == 2) {
						overrideCam = false;
						isBackCam = true;
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.far;
						GAHelper.LogEvent ("camera", "camera", "Far");
					} else if (GameConstants.camCounter == 3) {
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.normal;
						overrideCam = false;
						isBackCam = true;
						GAHelper.LogEvent ("camera", "camera", "Third Person");
					} else if (GameConstants.camCounter == 0) {
						overrideCam = false;
						isBackCam = true;
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.far;
						GAHelper.LogEvent ("camera", "camera", "Far");
					}
				} else {

					print ("working here ===============================================================" + GameConstants.camCounter);
					// In this branch interiorPoint was null, so when the lookup finds the same
					// Cars each inner check succeeds and its assignments replace the ones before
					// it; from 0 the counter is raised both before and after that check and lands
					// on 2.
					if (GameConstants.camCounter == 0) {
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.far;
						overrideCam = false;
						isBackCam = true;
						isFarCam = true;
						GAHelper.LogEvent ("camera", "camera", "Far");
						GameConstants.camCounter = GameConstants.camCounter + 1;
						if (GameObject.FindObjectOfType<Cars> ().interiorPoint == null) {
							GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.normal;
							overrideCam = false;
							isBackCam = false;

						}
						GameConstants.camCounter = GameConstants.camCounter + 1;
					} else if (GameConstants.camCounter == 1) {
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.normal;
						overrideCam = false;
						isBackCam = true;
						GAHelper.LogEvent ("camera", "camera", "Third Person");
						if (GameObject.FindObjectOfType<Cars> ().interiorPoint == null) {
							GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.far;
							overrideCam = false;
							isBackCam = false;
						}
						GameConstants.camCounter = GameConstants.camCounter + 1;

					} else if (GameConstants.camCounter == 2) {
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.far;
						overrideCam = false;
						isBackCam = true;
						isFarCam = true;
						GAHelper.LogEvent ("camera", "camera", "Far");
						if (GameObject.FindObjectOfType<Cars> ().interiorPoint == null) {
							GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.normal;
							overrideCam = false;
							isBackCam = false;
						}
						GameConstants.camCounter = GameConstants.camCounter + 1;

					} else if (GameConstants.camCounter == 3) {
						GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.normal;
						overrideCam = false;
						isBackCam = true;
						GameConstants.camCounter = 0;
						GAHelper.LogEvent ("camera", "camera", "Third Person");

						if (GameObject.FindObjectOfType<Cars> ().interiorPoint == null) {
							GameObject.FindObjectOfType<Cars> ().currentCamPos = Cars.allCamPos.far;
							overrideCam = false;
							isBackCam = false;
							GameConstants.camCounter = 0;
						}
					}
				}
			}
		}
		// Views behind the vehicle use yaw 0 and the others face it at 180; with stopCameraUpdate
		// set they also get close distance, height and pitchAngle, since Update stops writing
		// presets then.
		if (isBackCam) {
			yawAngle = 0;
		} else {
			if (stopCameraUpdate) {
				yawAngle = 180;
				if (GameConstants.constants.currentMode == GameConstants.Modes.City_test || GameConstants.constants.currentMode == GameConstants.Modes.Snow||
				    GameConstants.constants.currentMode == GameConstants.Modes.Rain) {
					StartCoroutine (LerpDistance (0.67f, 7f));
					pitchAngle = 0f;
				} else {
					StartCoroutine (LerpDistance (0.67f, 5f));
					pitchAngle = -1.5f;
				}
				height = 1.8f;
				pitchAngle = -0.5f;
			} else {
				yawAngle = 180;
			}
		}
        // The view is applied through the Cars component on GameManager's myCar, while the choice
        // above is written on the Cars that FindObjectOfType returns.
        GameManager.gameManager.myCar.GetComponent<Cars>().ChangeCamera();
	}

	/// <summary>
	/// Puts the object's Animator into the state named "Empty"; the object must carry an Animator.
	/// </summary>
	public void stopAnim(GameObject obj){
		obj.GetComponent<Animator> ().Play ("Empty");
	}

	/// <summary>
	/// Parents the camera to the target at a fixed local position with a small pitch and marks the
	/// mode as Interior; target must be set, and BackCam later sets the mode back to SmoothLookAt.
	/// </summary>
	public void InteriorCam(){
		transform.parent = target.transform;
		mycamera = Cameras.Interior;
		transform.localPosition = new Vector3(-0.299f , 0.5655f , -0.199f);
		transform.localEulerAngles = new Vector3(-1.081f , 0f , 0f );
	}
}
