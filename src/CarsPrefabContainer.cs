/*
 * Keeps one car-prefab list alive across scene loads: the first instance persists, and any later
 * copy destroys itself.
 */
using UnityEngine;

public class CarsPrefabContainer : MonoBehaviour {

	public static CarsPrefabContainer instance;
	public GameObject[] allCars;

	void Awake(){
		if(instance==null){
			DontDestroyOnLoad(gameObject);
			instance= this;
		}else if(instance!=this){
			Destroy(gameObject);
		}
	}
}
