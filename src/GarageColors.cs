using UnityEngine;

/// <summary>
/// One random index colours the first material of all four garage doors, so every colour array must
/// be at least as long as garage1Colors.
/// </summary>
public class GarageColors : MonoBehaviour
{
    public GameObject garage1;
    public GameObject garage2;
    public GameObject garage3;
    public GameObject garage4;

    public Material[] garage1Colors;
    public Material[] garage2Colors;
    public Material[] garage3Colors;
    public Material[] garage4Colors;

    private AudioSource mySource;
    // Use this for initialization
    void Start()
    {
        // An empty garage1Colors gives 0, and the indexing below then throws.
        int rndm = Random.Range(0, garage1Colors.Length);
        // Renderer.materials returns a copy, so the edited array has to be assigned back.
        Material[] mat = garage1.GetComponent<Renderer>().materials; //first garage door
        mat[0] = garage1Colors[rndm];
        garage1.GetComponent<Renderer>().materials = mat;

        mat = garage2.GetComponent<Renderer>().materials; //second garage door
        mat[0] = garage2Colors[rndm];
        garage2.GetComponent<Renderer>().materials = mat;
        mat = garage3.GetComponent<Renderer>().materials; //third garage door
        mat[0] = garage3Colors[rndm];
        garage3.GetComponent<Renderer>().materials = mat;
        mat = garage4.GetComponent<Renderer>().materials; //fourth garage door
        mat[0] = garage4Colors[rndm];
        garage4.GetComponent<Renderer>().materials = mat;
        mySource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Eases the volume toward full, closing about half the remaining gap per second of frame
        // time.
        mySource.volume = Mathf.Lerp(mySource.volume, 1, 0.5f * Time.deltaTime);
    }
}
