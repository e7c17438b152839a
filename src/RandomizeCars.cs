using UnityEngine;

public class RandomizeCars : MonoBehaviour {
    public Transform camPos;
    public Transform ground;

    /// <summary>
    /// The integer Range has an exclusive upper bound, so rand is 0 to 13 and the final else is
    /// never reached. The names must match prefabs under Resources/CarsPrefab.
    /// </summary>
    void Start()
    {
        int rand = Random.Range(0, 14);
        string name = string.Empty;
        if (rand == 0)
        {
            name = "Bmw_M6_GT3";
        }
        else if (rand == 1)
        {
            name = "Ferrari_Enzo";
        }
        else if (rand == 2)
        {
            name = "FordEcosport";
        }
        else if (rand == 3)
        {
            name = "HindustanAmbassador";
        }
        else if (rand == 4)
        {
            name = "Honda_acord_phev";
        }
        else if (rand == 5)
        {
            name = "Hummer H3";
        }
        else if (rand == 6)
        {
            name = "Hyundai_Santro_Xing";
        }
        else if (rand == 7)
        {
            name = "Jeep_Compass";
        }
        else if (rand == 8)
        {
            name = "Lamborghini";
        }
        else if (rand == 9)
        {
            name = "Mahindra_Scorpio_2009";
        }
        else if (rand == 10)
        {
            name = "Suzuki_Lingyang_2010";
        }
        else if (rand == 11)
        {
            name = "Suzuki_Maruti_800_1986";
        }
        else if (rand == 12)
        {
            name = "Suzuki_Maruti_Ertiga_2012";
        }
        else if (rand == 13)
        {
            name = "SuzukiMaruti";
        }
        else
        {
            name = "SuzukiMarutiSX4";
        }

        // The car spawns at this object's pose and is parented under ground.
        GameObject go = Instantiate(Resources.Load("CarsPrefab/" + name), transform.position, transform.rotation) as GameObject;
        go.transform.parent = ground.transform;
    }

    void Update()
    {
    }
}
