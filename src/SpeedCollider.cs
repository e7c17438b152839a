using UnityEngine;
using UnityEngine.SceneManagement;

public class SpeedCollider : MonoBehaviour {
	/// <summary>
	/// Holds a scene object reference; this class has no behaviour of its own.
	/// </summary>
	public GameObject SpeedColliders;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
}
