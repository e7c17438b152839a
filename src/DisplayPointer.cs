using UnityEngine;
using System.Collections;

public class DisplayPointer : MonoBehaviour {

	public GameObject pointingArrows;

	Transform _object;
	bool lookat = false;
	// Use this for initialization
	void Start () {
		pointingArrows.SetActive (false);
	
	}
	
	// Update is called once per frame
	void Update () {
		if (_object != null) {
			// Faces the target only during the five-second window; afterwards it keeps its last
			// rotation.
			if(lookat)
			transform.LookAt (_object.transform.position);
		}
	
	}

    public void EnablePointer(Transform obj)
    {
        pointingArrows.SetActive(true);
        _object = obj;
        // A second call stops the earlier coroutine, so the five seconds count from the last call.
        StopCoroutine("directToward");
        StartCoroutine("directToward");
    }

    IEnumerator directToward(){
		lookat = true;
		yield return new WaitForSeconds(5.0f);
		lookat = false;
		pointingArrows.SetActive(false);
	}
}
