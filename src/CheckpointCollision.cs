/*
 * Tells the parent Checkpointer which checkpoint a car entered, using this object's name parsed as
 * an integer.
 */
using UnityEngine;

public class CheckpointCollision : MonoBehaviour {



	Checkpointer cpr;
	// Use this for initialization
	void Start () {



		cpr = GetComponentInParent<Checkpointer> ();
	
	
	}

	void OnTriggerEnter( Collider c){

		if (c.gameObject.tag == "Car") {

				// int.Parse throws if the object's name isn't a plain integer.
				cpr.SetLast (int.Parse (gameObject.name));
				Debug.Log ("boom");
			

		}

		
	}

}
