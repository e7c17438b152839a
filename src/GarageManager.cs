using UnityEngine;

/// <summary>
/// Shows one car at a time at this transform and steps through allCars by index without wrapping.
/// </summary>
public class GarageManager : MonoBehaviour {

	public GameObject[] allCars;

    public static GarageManager garage;

	Cars[] allCarsScript;


    Cars currentCar;
	int counter = 0;

    void Awake()
    {
        // Static handle that points at the most recently woken instance.
        garage = this;
    }

	// Use this for initialization
	void Start () {
		
		allCarsScript = new Cars[allCars.Length];
		for(int i = 0; i < allCars.Length; i++){
			allCarsScript[i] = allCars[i].GetComponent<Cars>();
        }

		// counter starts at 0, so allCars[0] is the first car shown.
		GameObject car = Instantiate(allCars[counter], transform.position, transform.rotation);
		currentCar = car.GetComponent<Cars>();
		car.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	
	public void NextCar(){
		// Stops at the last car; pressing again does nothing.
		if(counter < allCars.Length -1){
			counter++;
			// The old car is removed before the next one is spawned on the same spot.
			Destroy(currentCar.gameObject);
			
			GameObject car = Instantiate(allCars[counter], transform.position, transform.rotation);
			currentCar = car.GetComponent<Cars>();
			car.SetActive(true);
			
		}
	}
	
	public void PreviousCar(){
		if(counter >0){
			counter--;
			Destroy(currentCar.gameObject);
			
			GameObject car = Instantiate(allCars[counter], transform.position, transform.rotation);
			currentCar = car.GetComponent<Cars>();
			car.SetActive(true);
		}
	}

}
