/*
 * Derives a time-and-damage score at start and only writes it to the log.
 */
using UnityEngine;

public class Caltime : MonoBehaviour {

	public int maxTimeInSeconds;
	private int timeRemaining;
	public int currentDamage;
	public int besttime;

	// Use this for initialization
	void Start () {
		timeRemaining = maxTimeInSeconds - besttime;
		float idealtime = 0f;
		int totaltime = maxTimeInSeconds;
		int mylasttime = (maxTimeInSeconds - timeRemaining);
		int currentdamege = (3 - currentDamage);

		// mylasttime equals besttime, so for example max 100, best 25 and damage 1 give 0.5 / 1.7,
		// about 0.29.
		idealtime = (1f - Mathf.Sqrt ((float)mylasttime / (float)totaltime)) / (1f + ( 0.35f  * currentdamege));
		Debug.Log ("ideal time:"+ idealtime);

	}
	

}
