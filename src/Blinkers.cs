/*
 * Turns the player car's turn signals on and off, and notes which one is lit while the car is
 * inside a trigger zone. BlinkerReward is the zone: the first time any car enters it, it shows a
 * blinker tutorial notice, which a saved flag keeps from showing again. While a car stays inside,
 * it records whether the left or right signal is on. Blinkers is a button for one side, paired
 * with the opposite side through otherBlinker. It switches its indicator child on or off and
 * passes the new state to the VehicleControl and Cars components on GameManager.gameManager.myCar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class BlinkerReward:MonoBehaviour
{
	[HideInInspector]
	public VehicleControl myCar;
	public bool rightBlinkerStarted,leftBlinkerStarted,isActive;

    /// <summary>
    /// The flag is written through PlayerPrefsX and saved at once, so the tutorial notice shows
    /// only once, even across restarts.
    /// </summary>
    public static bool blinkerTutorialComplete
    {
        get{
            return(PlayerPrefsX.GetBool("blinkerTutorialComplete",false));
        }
        set{
            PlayerPrefsX.SetBool("blinkerTutorialComplete",value);
            PlayerPrefs.Save();
        }
    }
	
    void Start()
	{
		
	}
	
    void Update()
	{

	}
	
	void OnTriggerEnter(Collider col)
	{
		// A car is taken only while none is held, so a second car entering before the first leaves
		// is ignored. OnTriggerExit clears myCar again.
		if(!myCar && col.gameObject.tag=="Car")
		{
            if (!blinkerTutorialComplete)
            {
                if (UIManager.ui != null)
                {
                    UIManager.ui.ShowBlinkersNotification();
                }
                blinkerTutorialComplete=true;
            }

			// The VehicleControl is read from the grandparent of the collider's transform, not
			// from the collider's own object.
			myCar=col.transform.parent.parent.GetComponent<VehicleControl>();
			isActive=true;
		}
	}

	void OnTriggerStay(Collider col)
	{
		if(col.gameObject.tag=="Car" && myCar)
		{
						
			// Left is checked first, so it wins when both signals are on. With neither on, both
			// flags keep their last values.
			if(myCar.isLeftBlinkerOn)
			{
				leftBlinkerStarted=true;
				rightBlinkerStarted=false;
			}
			else if(myCar.isRightBlinkerOn)
			{
				leftBlinkerStarted=false;
				rightBlinkerStarted=true;
			}
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag=="Car")
		{
			// Any collider tagged "Car" that leaves clears the held car, even if it is not the one
			// that set myCar.
			myCar=null;
			isActive=false;
		}
	}
}

public class Blinkers : MonoBehaviour
{
	
	public enum BlinkerType
	{
		Left,Right
	}

	public BlinkerType myType;
	[HideInInspector]
	public bool blinkerOn;
	public Blinkers otherBlinker;
	public GameObject myChild;
	void Start ()
	{
	}
	
	/// <summary>
	/// Toggles this blinker. Turning it on stops the opposite blinker and schedules an automatic
	/// stop after 8 seconds, which turning it off cancels. Any exception is only logged.
	/// </summary>
	public void StartBlinker()
    {
        try
        {
        VehicleControl vCtr=GameManager.gameManager.myCar.GetComponent<VehicleControl>();
        print(vCtr.name);
		Cars myCar=GameManager.gameManager.myCar.GetComponent<Cars>();
		// The new state is the opposite of the child's current visibility. A hidden child means
		// the signal is about to be switched on.
		myCar.BlinkerOn=!myChild.activeSelf;

		
		if (!myChild.activeSelf)
		{

			myChild.SetActive (true);
			// Stopping the paired side cancels its pending auto-stop and switches that side off in
			// VehicleControl, so only one side blinks at a time.
			otherBlinker.StopBlinker();
			otherBlinker.blinkerOn=false;
			blinkerOn=true;
			// The signal switches itself off after 8 seconds. Both the else branch and StopBlinker
			// cancel this pending call.
			Invoke ("StopBlinker",8);
			if(myType==BlinkerType.Right)
			{
				vCtr.StartRightBlinker(true);
				myCar.StartBlinker();
			}
			else if(myType==BlinkerType.Left)
			{
				vCtr.StartLeftBlinker(true);
				myCar.StartBlinker();
			}
			print ("Blinker On if");
		}
		else
		{
			print ("Blinker On else");
			myChild.SetActive (false);
			blinkerOn=false;
			CancelInvoke ("StopBlinker");
			myCar.StopBlinker();

			if(myType==BlinkerType.Right)
			{
				vCtr.StartRightBlinker(false);
			}
			else if(myType==BlinkerType.Left)
			{
				vCtr.StartLeftBlinker(false);
			}
		}
        }
        catch (System.Exception ex)
        {
            Debug.Log("Blinker Exception: " + ex);
        }
	}


	
	public void StopBlinker()
	{
		CancelInvoke ("StopBlinker");
		blinkerOn=false;
		VehicleControl vCtr=GameManager.gameManager.myCar.GetComponent<VehicleControl>();
		// This hides the first child of this transform, while StartBlinker checks and shows
		// myChild.
		transform.GetChild(0).gameObject.SetActive (false);
		Cars myCar=GameManager.gameManager.myCar.GetComponent<Cars>();
		
		if(myType==BlinkerType.Right)
		{
			myCar.StopBlinker();
			vCtr.StartRightBlinker(false);
		}
		else if(myType==BlinkerType.Left)
		{
			myCar.StopBlinker();
			vCtr.StartLeftBlinker(false);
		}
	}
	
	
	void UpdateBlinker()
	{
		
	}

}
