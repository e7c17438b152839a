using UnityEngine;

/// <summary>
/// Minimap camera follows the vehicle in X and Z while keeping its own height.
/// </summary>
public class Map : MonoBehaviour {
	public Transform playerMark;
	public Transform playerCam;
	Transform player;
	// Use this for initialization
	void Start () {
		player = FindObjectOfType<VehicleControl>().transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(player != null){
			playerCam.transform.position = new Vector3(player.position.x, playerCam.transform.position.y, player.position.z);
			// Keeps the marker flat at 90 degrees pitch, keeping only its yaw.
			playerMark.transform.eulerAngles = new Vector3(90,playerMark.transform.eulerAngles.y, 0);
		}
	}
	
}
