/*
 * Acts as one of several trigger zones under a MainParker, counting in mp.checks how many zones
 * the car touches. Four zones at once, or one zone in checkpoint mode, start the parked sequence.
 * With checkForAi set, the first obstacle to enter makes the AI win after 1.8 seconds.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class ParkCheck : MonoBehaviour {

    MainParker mp;
    Rigidbody carRigidbody;
    public bool checkForAi;
    /// <summary>
    /// Shared by every ParkCheck and reset to 0 in each Start, so only the first obstacle entry
    /// across all zones triggers _AIWon.
    /// </summary>
    public static int count;
	// Use this for initialization
	void Start () {
        mp = gameObject.GetComponentInParent<MainParker>();
        count = 0;
	}
    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Car")
        {
            if (carRigidbody == null)
            {
                carRigidbody = c.gameObject.GetComponentInParent<Rigidbody>();
            }
            mp.checks++;
            if (mp.checks == 4 && !mp._checkpoint)
            {
                StartCoroutine(mp.fullParked());
                StopCoroutine("CheckVelo");
                StartCoroutine(CheckVelo(carRigidbody));
            }
            else if (mp.checks == 1 && mp._checkpoint)
            {
                StartCoroutine(mp.fullParked());
            }

			//For free drive mode
            if (mp._checkpoint && RALVENIXGameConstants.GameMode == "FreeDrive")
            {
                // Adds FreeDriveCoins on every car entry into a checkpoint zone.
                P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + RALVENIXGameConstants.FreeDriveCoins);
            }
        }
        else if (c.gameObject.tag == "Obstacles" && checkForAi)
        {
            count++;
            Debug.Log("entered AI:"+count);
            if (count == 1)
             {
                StartCoroutine(_AIWon());
            };
        }
    }

    void OnTriggerStay(Collider c)
    {

        if (c.gameObject.tag == "Car" && !mp._checkpoint)
        {
            mp.SingleColliderPark();
        }
    }

    /// <summary>
    /// Polls every 0.1 seconds while all four zones are occupied and sets noVelo once speed falls
    /// below 0.4; it ends itself when checks is no longer 4.
    /// </summary>
    IEnumerator CheckVelo(Rigidbody carRigidbody)
    {
        if (mp.checks == 4)
        {
            if (carRigidbody.velocity.magnitude < .4f)
            {
                mp.noVelo = true;
            }

            yield return new WaitForSeconds(.1f);
            StartCoroutine(CheckVelo(carRigidbody));
        }
    }

    void OnTriggerExit(Collider c)
    {
        if(c.gameObject.tag == "Car")
        {
            mp.checks--;
        }
    }

    IEnumerator _AIWon()
    {
        yield return new WaitForSeconds(1.8f);
        mp.AIwin();        
    }
}
