/*
 * Raises this object by posy world units once, when the scene starts.
 */
using UnityEngine;
public class AdjustPosition : MonoBehaviour {
	public float posy = 0.15f;
	// Use this for initialization
	void Start () {
		transform.position = new Vector3(transform.position.x, transform.position.y + posy, transform.position.z);
	}
	
}
