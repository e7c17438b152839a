/*
 * Keeps one allCars holder alive across scene loads; any later copy destroys its own GameObject.
 */
using UnityEngine;

public class ParkedCarsContainer : MonoBehaviour
{

    public static ParkedCarsContainer instance;
    public GameObject[] allCars;
    // Use this for initialization
    void Awake()
    {
        if (instance == null)

        {
            DontDestroyOnLoad(gameObject);
            instance = this;

        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

}
