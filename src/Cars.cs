/*
 * Holds one car's settings and keeps its purchase and colour state in PlayerPrefs under keys built
 * from carName. Start resolves the VehicleControl and scene objects, copies the saved colour index
 * into the key that currentColor uses, and applies that colour to the body and door renderers.
 * Each frame, Update moves the main camera to the interior or bonnet viewpoint chosen by
 * currentCamPos, or back to the normal view, and turns the gauge needles. The property getters
 * read PlayerPrefs on every access, and the setters save at once. Horn and blinker sounds go
 * through AudioManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cars : MonoBehaviour {

	public string carName;
	public int carUnlockCost;
	public bool unlockedByDefualt=true;
	public float speedMultiplier=2;
	public int health;

	public Renderer body;
	public Material[] myMaterials;
	public Material[] myDecalMaterials;
	public int myMaterialNumInOrder;
	public int myDecalMaterialNum;

	public Renderer leftDoor;
	public Renderer rightDoor;
	public int leftDoorMaterilNum;
	public int rightDoorMaterialNum;

	public GameObject character;
	public Transform interiorPoint;
	public Transform interiorPoint2;
	[HideInInspector]public bool overrideCam;
	[HideInInspector]public bool overrideCam2;

	public Transform speedometer;
	public Transform tacometer;
	private VehicleControl myCar;
	public enum allCamPos{interior, bonet , normal, far};
	public allCamPos currentCamPos;

	public AudioSource PoliceSiren;

	CarCameras cam;

	public Transform steeringWheel;

	[HideInInspector]public Steering tempSteering;

	public float camFOV;

	AudioSource honk;
	AudioSource blinkerAudio;
	public bool BlinkerOn;

	float originalFov;

	public GameObject interior;

	// Use this for initialization
	void Start () {
	
		myCar=GetComponent<VehicleControl>();

		// Writes the unlocked flag to PlayerPrefs on every Start. The getter also reports any car
		// with carUnlockCost 0 as unlocked, whatever is stored.
		if(unlockedByDefualt){
			isCarUnlocked=true;
		}

		if(interiorPoint2!=null){
			// Sets the bonnet viewpoint's local x to 0, which centres it across the car; y and z
			// are kept.
			interiorPoint2.localPosition=new Vector3(0 , interiorPoint2.localPosition.y , interiorPoint2.localPosition.z);
		}


		// Reads the index stored under one key and writes it, through the currentColor setter, to
		// the key that the property reads, then saves.
		currentColor=PlayerPrefs.GetInt("CurrentColorOf_"+carName);
		Color tempColor= new Color();

		// The four listed car names skip this block. For every other car, the fifth material
		// (index 4) takes its RGB from three saved floats. A channel that was never saved reads as
		// 0, and alpha stays 0 from new Color().
		if(carName=="AecRm1954" || 
			carName=="Bmw_PoliceCar" || 
			carName=="Lamborghini_PoliceCar"||
			carName=="London_Taxi"){
		}else{
			tempColor.r=PlayerPrefs.GetFloat("ColorCodeOf5thMat_red_"+carName);
			tempColor.g=PlayerPrefs.GetFloat("ColorCodeOf5thMat_green_"+carName);
			tempColor.b=PlayerPrefs.GetFloat("ColorCodeOf5thMat_blue_"+carName);
			// This changes the shared Material object itself, so every renderer that uses this
			// material shows the new colour.
			myMaterials[4].color=tempColor;
		}

		if(body!=null){
			SwitchColor(currentColor);
		}

		if(interior!=null){
			interior.SetActive(false);
		}

		cam=FindObjectOfType<CarCameras>();
		tempSteering=FindObjectOfType<Steering>();

		// Captured once, so the normal view can restore it after an interior view has applied
		// camFOV.
		originalFov=Camera.main.fieldOfView;

		if(GameManager.gameManager!=null){
			AudioManager.aud.Honk();
		}

		if(PoliceSiren!=null){
			if(SceneManager.GetActiveScene().name=="DealsCarsView" || SceneManager.GetActiveScene().name=="Garage"){
				PoliceSiren.Stop();
			}
		}

	}


	// Update is called once per frame
	void Update () {
		
		// Steering may not exist yet when Start runs, so the lookup is repeated every frame until
		// it succeeds.
		if(tempSteering==null){
			tempSteering=FindObjectOfType<Steering>();
		}

		ChangeCamera();

		UpdateGuages();
	}


	public void UpdateGuages(){
		if(UIManager.ui!=null){
			if(speedometer!=null){
				// The needle angle is -speed*220/80, clamped to [-220, 0]. For example, a speed of
				// 40 gives -110 degrees, and any speed of 80 or more holds the needle at -220.
				speedometer.localEulerAngles=new Vector3(speedometer.localEulerAngles.x , 0  , Mathf.Clamp(- myCar.speed*220/80f, -220  , 0));
			}
			if(UIManager.ui.engineStarted){
				if(tacometer!=null){
					// The angle is -motorRPM*220/2000, clamped to [-220, -10]. For example, 1000
					// RPM gives -110, and anything below about 91 RPM rests at -10. With the
					// engine off, the needle returns to 0.
					tacometer.localEulerAngles=new Vector3(tacometer.localEulerAngles.x , 0  , Mathf.Clamp(- myCar.motorRPM*220/2000f, -220  , -10));
				}
			}else{
				if(tacometer!=null){
					tacometer.localEulerAngles=new Vector3(tacometer.localEulerAngles.x , 0  , 0);
				}
			}
		}
	}



	/// <summary>
	/// Runs every frame and acts only while a GameManager exists and VehicleControl is enabled.
	/// Both close views parent the camera to a viewpoint, snap it there, set overrideCam and hide
	/// the body, doors and character. Only the interior view changes the FOV and turns the steering
	/// wheel.
	/// </summary>
	public void ChangeCamera(){
		
		if(GameManager.gameManager!=null && myCar.enabled){
			
			if(currentCamPos==allCamPos.interior){
				if(interiorPoint!=null){

					if(interior!=null){
						interior.SetActive(true);
					}

					Camera.main.transform.parent=interiorPoint;
					Camera.main.transform.position=interiorPoint.position;
					Camera.main.transform.rotation=interiorPoint.rotation;
					cam.overrideCam=true;
					// A 0.01 near plane keeps nearby cabin geometry from being clipped.
					Camera.main.nearClipPlane=0.01f;
					if(steeringWheel!=null && tempSteering!=null && GameManager.gameManager.currentDriveLocal==GameManager.allDrivesLocal.STEERING){
						// The wheel mesh turns with input only in steering-wheel drive.
						steeringWheel.localEulerAngles=new Vector3(steeringWheel.localEulerAngles.x,   steeringWheel.localEulerAngles.y  ,  - tempSteering.GetAngle()*tempSteering.maximumSteeringAngle);
					}
					Camera.main.fieldOfView=camFOV;
					body.enabled=false;
					// Only leftDoor is checked, so rightDoor must be assigned whenever leftDoor
					// is.
					if(leftDoor!=null){
						leftDoor.gameObject.SetActive(false);
						rightDoor.gameObject.SetActive(false);
					}
					if(character!=null){
						character.SetActive(false);
					}
				}
			}else if(currentCamPos==allCamPos.bonet){
				if(interiorPoint2!=null){

					if(interior!=null){
						interior.SetActive(true);
					}

					Camera.main.transform.parent=interiorPoint2;
					Camera.main.transform.position=interiorPoint2.position;
					Camera.main.transform.rotation=interiorPoint2.rotation;
					cam.overrideCam=true;
					Camera.main.nearClipPlane=0.01f;
					body.enabled=false;
					if(character!=null){
						character.SetActive(false);
					}
					if(leftDoor!=null){
						leftDoor.gameObject.SetActive(false);
						rightDoor.gameObject.SetActive(false);
					}
				}
			}else{
				// The camera's position isn't set here; it only goes back under the car's parent
				// with the normal near plane and original FOV.
				Camera.main.transform.parent=transform.parent;
				cam.overrideCam=false;
				Camera.main.nearClipPlane=1;
				Camera.main.fieldOfView=originalFov;
				body.enabled=true;
				if(character!=null){
					character.SetActive(true);
				}
				if(interior!=null){
					interior.SetActive(false);
				}
				if(leftDoor!=null){
					leftDoor.gameObject.SetActive(true);
					rightDoor.gameObject.SetActive(true);
				}
			}		
		}
	}




	public void Honk(){
		AudioManager.aud.Honk();
	}

	/// <summary>
	/// Plays one blip at once. CancelInvoke first stops repeated calls from stacking; a blip then
	/// repeats every 0.5 seconds.
	/// </summary>
	public void StartBlinker(){
		AudioManager.aud.BlipAudio();
		CancelInvoke("PlayBlinkerAudio");
		InvokeRepeating("PlayBlinkerAudio" , 0.5f , 0.5f);
	}

	public void StopBlinker(){
		CancelInvoke("PlayBlinkerAudio");
	}

	void PlayBlinkerAudio(){
		AudioManager.aud.BlipAudio();
	}



	/// <summary>
	/// colorNumber indexes myMaterials and, when decals exist, myDecalMaterials too, so both arrays need at
	/// least colorNumber+1 entries.
	/// </summary>
	public void SwitchColor(int colorNumber){

		Material[] bodyMaterials= body.GetComponent<Renderer>().materials;
	
		bodyMaterials[myMaterialNumInOrder]=myMaterials[colorNumber];
		if(myDecalMaterials.Length>0){
			bodyMaterials[myDecalMaterialNum]=myDecalMaterials[colorNumber];
		}
		body.GetComponent<Renderer>().materials=bodyMaterials;
		// Assigning currentColor also saves the chosen index through the property setter.
		currentColor=colorNumber;



		if(leftDoor!=null){
			Material[] leftDoorMaterials= leftDoor.GetComponent<Renderer>().materials;
			// The doors take only the body colour from myMaterials; decals aren't applied to them.
			leftDoorMaterials[leftDoorMaterilNum]=myMaterials[colorNumber];
			leftDoor.GetComponent<Renderer>().materials=leftDoorMaterials;
		}
		if(rightDoor!=null){
			Material[] rightDoorMaterials= rightDoor.GetComponent<Renderer>().materials;
			rightDoorMaterials[rightDoorMaterialNum]=myMaterials[colorNumber];
			rightDoor.GetComponent<Renderer>().materials=rightDoorMaterials;
		}	
	}





	public int currentColor{
		get{        return PlayerPrefs.GetInt(carName+"Color Number",0);}
		set{PlayerPrefs.SetInt(carName+"Color Number",value);PlayerPrefs.Save();}
	}

	public bool isCarUnlocked{
		get{
			// A cost of 0 counts as unlocked whatever is stored.
			if(carUnlockCost==0){
				return true;
			}
			return(PlayerPrefs.GetInt(carName+"unlocked",0)==1);
		}
		set{PlayerPrefs.SetInt(carName+"unlocked", value==false? 0:1);PlayerPrefs.Save();}
	}

	/// <summary>
	/// The extra colour slots stay locked until their setter stores 1.
	/// </summary>
	public bool isColor2Unlocked{
		get{        return(PlayerPrefs.GetInt(carName+"Color2 unlocked",0)==1);}
		set{PlayerPrefs.SetInt(carName+"Color2 unlocked", value==false? 0:1);PlayerPrefs.Save();}
	}

	public bool isColor3Unlocked{
		get{        return(PlayerPrefs.GetInt(carName+"Color3 unlocked",0)==1);}
		set{PlayerPrefs.SetInt(carName+"Color3 unlocked", value==false? 0:1);PlayerPrefs.Save();}
	}

	public bool isColor4Unlocked{
		get{        return(PlayerPrefs.GetInt(carName+"Color4 unlocked",0)==1);}
		set{PlayerPrefs.SetInt(carName+"Color4 unlocked", value==false? 0:1);PlayerPrefs.Save();}
	}



}

[System.Serializable]
public class Pallete{
	public Texture myColor;
}
