using UnityEngine;

public class CarChanger : MonoBehaviour {
	
	public GameObject[] cars;
	
	// Use this for initialization
	void Start () {
		// Activates the car whose index is saved under "Car", defaulting to the first entry.
		cars[PlayerPrefs.GetInt("Car", 0)].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
