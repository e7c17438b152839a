/*
 * Uses the same single-instance pattern as the prefab container. In a build where lockedBuild is
 * false, Start also stores 1 under fifty level-unlock keys, indices 0 through 49.
 */
using UnityEngine;

public class CarsPrefabContainerBundle : MonoBehaviour {

	public static CarsPrefabContainerBundle instance;
	public bool lockedBuild;
	public bool deleteData;
	public GameObject[] allCars;

	void Awake(){
		if(instance==null){
			DontDestroyOnLoad(gameObject);
			instance= this;
		}else if(instance!=this){
			Destroy(gameObject);
		}
	}

	void Start(){
		if (!lockedBuild) {
			for (int i = 0; i < 50; ++i) {
				PlayerPrefs.SetInt (RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_" +i, 1);
			}
			PlayerPrefs.Save ();
		}
	}
}
