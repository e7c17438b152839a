using UnityEngine;

public class ControlMusic : MonoBehaviour {

	// Use this for initialization
	void Start () {

				UpdateVolume();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void UpdateVolume(){

		// Music level 0..6 maps to volume 0..1; a state of 0 mutes it.
		if(PlayerPrefs.GetInt("MUSIC_STATE",1)==0)
			GetComponent<AudioSource>().volume=0;
		else
			GetComponent<AudioSource>().volume=RALVENIXGameConstants.music/6f;

	}

}
