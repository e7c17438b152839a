using UnityEngine;
using System.Collections;

/// <summary>
/// Here, lowering carPath.speed speeds the car up and raising it brakes. Values stay between time
/// and highTime.
/// </summary>
public class AIController : MonoBehaviour
{
	//Use this to control how aggressively the AI drives. Values should be kept low, or faster cars will always beat the AI.
	//Top Speed can be adjusted based on difficulty level.
	public float initialAccelerationMultiplier = 1f;
	/*Fastest speed for SWS:
	* 0.01f = 1 KMH
	* 0.02f = 2 KMH
	* 0.07f = 7 KMH
	* 0.2f = 20 KMH
	* 0.225f = 25 KMH
	* 1f = 100 KMH
	*/
	public float time;
	public float acceleration = .4f;
	public float brakePower = .4f;
	public float differenceFactor = 3f;

	public Transform[] wheels;
	float highTime;
	
	public float timesPerSecond = 30f; //Variable used to control calculation frequency & acceleration when the cars are moving more slowly.
	
	//Recalculate these seperately if the original calculation frequency is changed.
	float correctionFactor;
	float correctedBearing;
	
	//Animated wheel variables.
	Animation[] wheelAnims;
	private float lastHeading;
	private float headingDif;
	private float correctedWheelDif;
	private Vector3 lastPosition;
	private float positionDif;
	private float wheelDir;
	private float setWheelDir;
	private float lastWheelDir;

	//AI.
	Transform AICar;


	SWS.bezierMove carPath;//Speedy Waypoint system  SWS

	void Start()
	{
		carPath = GetComponent<SWS.bezierMove>();
		// highTime starts at ten times its final value. With time 1 and differenceFactor 3, it
		// starts at 30 and settles at 3.
		highTime = time * differenceFactor*10;
		carPath.ChangeSpeed (highTime);

		AICar = transform;
		lastHeading = AICar.localEulerAngles.y;
		lastPosition = AICar.position;
		wheelAnims = AICar.GetComponentsInChildren<Animation>();

		// The coroutine runs to its first yield right away, so alfa uses acceleration before it is
		// divided by correctionFactor below.
		StartCoroutine(changeHighTime());

		//Set the timing variables.
		float _invokeTiming = 1 / timesPerSecond;
		// Tuning is relative to 30 calls a second. At 60, correctionFactor is 2, which halves
		// acceleration and brakePower per call and makes the wheel step 0.75.
		correctionFactor = timesPerSecond / 30;
		correctedBearing = 1.5f / correctionFactor;

		//Multiply the various acceleration/brake variables by the correction factor.
		acceleration /= correctionFactor;
		brakePower /= correctionFactor;

		// AIControl starts after 2 seconds, then runs timesPerSecond times a second.
		InvokeRepeating("AIControl", 2f, _invokeTiming);
	}

	IEnumerator changeHighTime()
	{
		float alfa = 1f + acceleration*initialAccelerationMultiplier;
		while(highTime > time*differenceFactor)
		{
			yield return new WaitForSeconds(.05f);
			// Every 0.05 s the upper clamp shrinks by alfa. With alfa 1.4, going from 30 to 3
			// takes 7 steps, about 0.35 s.
			highTime /= alfa;
			carPath.ChangeSpeed (Mathf.Clamp (carPath.speed - acceleration*initialAccelerationMultiplier, time, highTime));
		}
		// The division overshoots below the target, so the end value is set exactly.
		highTime = time*differenceFactor;


	}

	void AIControl()
	{
		//Calculate the AI car's current heading and how far the car has moved.
		headingDif = Mathf.DeltaAngle(lastHeading, AICar.localEulerAngles.y);
		positionDif = (AICar.position - lastPosition).magnitude;
		
		//Calculate the new direction the AI wants to travel in.
		if (Mathf.Abs (headingDif) >= 0.8f) {
			wheelDir = Mathf.Clamp (wheelDir += headingDif / correctionFactor, -30f, 30f);
		} else if (Mathf.Abs (headingDif) <= 0.8f && Mathf.Abs (wheelDir) > 0.3f) {
			wheelDir /= 1.5f;
		} else if (Mathf.Abs (headingDif) <= 0.2f) {
			wheelDir = 0f;
		}
		
		//Use the final directions to correctly animate the front wheels.
		lastWheelDir = setWheelDir;
		// The front wheels move in fixed correctedBearing steps, and only when at least 2° away
		// from the target.
		if (Mathf.Abs (wheelDir - setWheelDir) >= 2f) {
			setWheelDir += wheelDir > setWheelDir ? correctedBearing : -correctedBearing;
		}
		for (int i = 0; i < wheels.Length; i++) {
			// Indices 0 and 1 steer and the rest stay straight. Spin speed follows the distance
			// moved since the last call. wheelAnims needs at least wheels.Length entries.
			wheels [i].localEulerAngles = new Vector3 (0, i >= 2 ? 0f : setWheelDir, 0);
			
			wheelAnims [i].GetComponent<Animation> () ["WheelRotate"].speed = (40f * correctionFactor) * positionDif;
			Debug.Log ("Position dif: " + positionDif + " Speed: " + wheelAnims [0].GetComponent<Animation> () ["WheelRotate"].speed + " Correction factor: " + correctionFactor);
		}
		
		//Use the change in wheel direction to apply the AI's brakes.
		if (Mathf.Abs (setWheelDir) > 10f && Mathf.Abs (lastWheelDir) - Mathf.Abs (setWheelDir) >= 0f) {
			carPath.ChangeSpeed ( Mathf.Clamp (carPath.speed + brakePower, time, highTime));
		} else {
			carPath.ChangeSpeed ( Mathf.Clamp (carPath.speed - acceleration, time, highTime));
		}
		lastHeading = AICar.localEulerAngles.y;
		lastPosition = AICar.position;
	}
}
