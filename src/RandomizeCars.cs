/*
 * Spawns a randomly chosen car model, a prefab loaded from Resources under "CarsPrefab/", when the
 * scene starts. It is created at this object's position and rotation and placed under ground.
 */
using UnityEngine;

public class RandomizeCars : MonoBehaviour {
    public Transform camPos;
    public Transform ground;

    void Start()
    {
        // The integer Random.Range excludes 14, so rand is 0 to 13, and each of the fourteen
        // numbered branches has an equal chance.
        int rand = Random.Range(0, 14);
        string carName = string.Empty;
        if (rand == 0)
        {
            carName = "Bmw_M6_GT3";
        }
        else if (rand == 1)
        {
            carName = "Ferrari_Enzo";
        }
        else if (rand == 2)
        {
            carName = "FordEcosport";
        }
        else if (rand == 3)
        {
            carName = "HindustanAmbassador";
        }
        else if (rand == 4)
        {
            carName = "Honda_acord_phev";
        }
        else if (rand == 5)
        {
            carName = "Hummer H3";
        }
        else if (rand == 6)
        {
            carName = "Hyundai_Santro_Xing";
        }
        else if (rand == 7)
        {
            carName = "Jeep_Compass";
        }
        else if (rand == 8)
        {
            carName = "Lamborghini";
        }
        else if (rand == 9)
        {
            carName = "Mahindra_Scorpio_2009";
        }
        else if (rand == 10)
        {
            carName = "Suzuki_Lingyang_2010";
        }
        else if (rand == 11)
        {
            carName = "Suzuki_Maruti_800_1986";
        }
        else if (rand == 12)
        {
            carName = "Suzuki_Maruti_Ertiga_2012";
        }
        else if (rand == 13)
        {
            carName = "SuzukiMaruti";
        }
        else
        {
            carName = "SuzukiMarutiSX4";
        }

        // The prefab is found by its name under the CarsPrefab folder of Resources and cast with
        // as GameObject.
        GameObject car = Instantiate(Resources.Load("CarsPrefab/" + carName), transform.position, transform.rotation) as GameObject;
        // Setting the parent keeps the car's world position, so it stays where it was spawned but
        // now follows ground.
        car.transform.parent = ground.transform;
    }

    void Update()
    {
    }
}
