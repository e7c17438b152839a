/*
 * Each LateUpdate, moves this object to the player car's x and z while keeping its own height. In
 * compass mode it also copies the car's rotation.
 */
using UnityEngine;

public class CamFollw : MonoBehaviour {

	Transform _target;
	public bool isCompass;
	// Use this for initialization
	void Start () {
	
	_target = GameManager.gameManager .myCar.transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (! isCompass) {
			transform.position = new Vector3 (_target.position.x, transform.position.y, _target.position.z);
		} else {
			transform.position = new Vector3 (_target.position.x, transform.position.y, _target.position.z);
			transform.rotation = _target.rotation;

		}
		
		
		
	}
}
