using UnityEngine;
using System.Collections;

public class DisplayPointer : MonoBehaviour {

	public GameObject pointingArrows;

	Transform _target;
	bool lookat = false;
	// Use this for initialization
	void Start () {
		pointingArrows.SetActive (false);
	
	}
	
	// Update is called once per frame
	void Update () {
		if (_target != null) {
			// Faces the target only during the five-second window; afterwards it keeps its last
			// rotation.
			if(lookat)
			transform.LookAt (_target.transform.position);
		}
	
	}

    public void EnablePointer(Transform target)
    {
        pointingArrows.SetActive(true);
        _target = target;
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
