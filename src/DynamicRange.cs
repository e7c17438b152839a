using UnityEngine;

/// <summary>
/// Keyboard switch for the traffic spawner range on this object: W sets 180, S sets 80.
/// </summary>
public class DynamicRange : MonoBehaviour {

    public TSTrafficSpawner tst;
	// Use this for initialization
	void Start () {
	  // Overwrites any spawner assigned in the inspector with the one on this GameObject.
	  tst = GetComponent<TSTrafficSpawner>();
	}

	// Update is called once per frame
	void Update () {
	  
      if (Input.GetKeyDown(KeyCode.W)) {
        tst.MaxDistance = 180f;
      }

      if (Input.GetKeyDown(KeyCode.S)) {
        tst.MaxDistance = 80f;
      }
	}
}
