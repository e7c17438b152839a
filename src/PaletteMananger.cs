using UnityEngine;

/// <summary>
/// Keeps a static reference to the last object that ran Awake.
/// </summary>
public class PaletteMananger : MonoBehaviour {

    public static PaletteMananger palette;
	public GameObject[] allPalettes;
	void Awake () {
        palette = this;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
