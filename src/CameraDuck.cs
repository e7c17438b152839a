/*
 * Moves the main camera's CarCameras closer and lower while this object overlaps colliders tagged
 * Obstacle, and restores the normal values once none remain. Height and pitch change through
 * stepping coroutines whose handles are kept, so a new move can stop the old one. Distance is set
 * at once on trigger events and stepped only from OnStart. A counter tracks overlapping obstacles,
 * and canChangeCam blocks a new duck for 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraDuck : MonoBehaviour {

	private CarCameras cam;
	private bool canChangeCam = true;

	/// <summary>
	/// Count of Obstacle colliders now overlapping; the camera returns to normal only when it drops
	/// below 1.
	/// </summary>
	private int obstructors;
	private float duckDistance;
	private float duckHeight;
	private float duckPitch;
	private float normDistance;
	private float normHeight;
	private float normPitch;
	private Coroutine heightLerp, pitchLerp;

	public void Start(){

		cam = Camera.main.GetComponent<CarCameras>();
		normDistance = 13.33f;
		normHeight = 6.5f;
		normPitch = -4.93f;
		duckDistance = 6.0f;
		duckHeight = 2.5f;
		duckPitch = -1.0f;
		StartCoroutine (OnStart());

	}

	IEnumerator OnStart() {
		yield return new WaitForSeconds(0.05f);
		StartCoroutine(LerpDistance(cam.distance,normDistance));
		heightLerp = StartCoroutine(LerpHeight(cam.height,normHeight));
		pitchLerp = StartCoroutine(LerpPitch(cam.pitchAngle,normPitch));
		
	}

	void OnEnable(){
		StartCoroutine (OnStart());

	}

	/// <summary>
	/// This is a coroutine so canChangeCam can be reset 1.5 s later; each Obstacle entry is counted
	/// even while a duck is blocked.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider c){

		if (c.gameObject.tag == "Obstacle" ) {
			obstructors++;
			if (canChangeCam) {
				canChangeCam = false;
				cam.distance = duckDistance;
				// The earlier lerps are stopped by their handles, so none keeps running alongside.
				if (heightLerp != null) StopCoroutine (heightLerp);
				if (pitchLerp != null) StopCoroutine (pitchLerp);
				heightLerp = StartCoroutine(LerpHeight(cam.height,duckHeight));
				pitchLerp = StartCoroutine(LerpPitch(cam.pitchAngle,duckPitch));

				yield return new  WaitForSeconds(1.5f);
				canChangeCam = true;
			
			}

		}
	}

    void OnTriggerExit(Collider c)
    {

        if (c.gameObject.tag == "Obstacle")
        {
            // The guard keeps the count from going below zero if exits outnumber entries.
            if (obstructors > 0)
            {
                obstructors--;
            }

            if (obstructors < 1)
            {
                cam.distance = normDistance;
                if (heightLerp != null) StopCoroutine(heightLerp);
                if (pitchLerp != null) StopCoroutine(pitchLerp);
                heightLerp = StartCoroutine(LerpHeight(cam.height, normHeight));
                pitchLerp = StartCoroutine(LerpPitch(cam.pitchAngle, normPitch));

            }

        }
    }

    public IEnumerator LerpHeight(float from, float to)
	{
		float offset = Mathf.Abs(from - to);
		const float baseDelay = 0.1f;
		// Moves one tenth of the gap every 0.025 s, so about ten steps; for example, 6.5 to 2.5
		// steps by 0.4. The last step may pass the target, and equal values do nothing.
		float step = offset / 10.0f;

		if (to > from)
		{
			while(cam.height < to)
			{
				cam.height += step;
				yield return new WaitForSeconds(baseDelay/4); 
			}
		}
		else if (to < from)
		{
			while(cam.height > to)
			{
				cam.height -= step;
				yield return new WaitForSeconds(baseDelay/4); 
			}
		}	
	}
	
	/// <summary>
	/// Uses the same stepping as LerpHeight, applied to cam.distance.
	/// </summary>
	public IEnumerator LerpDistance(float from, float to) 
	{
		float offset = Mathf.Abs(from - to);
		const float baseDelay = 0.1f;
		float step = offset / 10.0f;

		if (to > from)
		{
			while(cam.distance < to)
			{
				cam.distance += step;
				yield return new WaitForSeconds(baseDelay/4); 
			}
		}
		else if (to < from)
		{
			while(cam.distance > to)
			{
				cam.distance -= step;
				yield return new WaitForSeconds(baseDelay/4); 
			}
		}	
		
		
	}
	
	public IEnumerator LerpPitch(float from, float to) 
	{
		float offset = Mathf.Abs(from - to);
		const float baseDelay = 0.1f;
		float step = offset / 10.0f;

		if (to > from)
		{
			while(cam.pitchAngle < to)
			{
				cam.pitchAngle += step;
				yield return new WaitForSeconds(baseDelay/4); 
			}
		}
		else if (to < from)
		{
			while(cam.pitchAngle > to)
			{
				cam.pitchAngle -= step;
				yield return new WaitForSeconds(baseDelay/4); 
			}
		}		
	}
}
