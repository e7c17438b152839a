using UnityEngine;

public class GenerateRandomCars : MonoBehaviour {

    public GameObject myCar;
    
    // Use this for initialization
    void Start()
    {
        // Replaces a car only if one was assigned. With myCar empty, nothing spawns.
        if (myCar != null)
        {
            Destroy(myCar);
            myCar = Instantiate(ParkedCarsContainer.instance.allCars[Random.Range(0, ParkedCarsContainer.instance.allCars.Length)], Vector3.zero, Quaternion.Euler(Vector3.zero));
            // Parented first and then zeroed, so the car takes this object's position and
            // rotation.
            myCar.transform.parent = transform;
            myCar.transform.localPosition = Vector3.zero;
            myCar.transform.localEulerAngles = Vector3.zero;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
