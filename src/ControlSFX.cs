using UnityEngine;

public class ControlSFX : MonoBehaviour {

	public AudioSource[] myAudio;

	// Use this for initialization
	void Start () {
		UpdateVolume();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void UpdateVolume(){

		// Re-read each call so sources added since Start are included.
		myAudio=GetComponents<AudioSource>();

		if(myAudio.Length>0)			
			for(int i=0 ; i<myAudio.Length ; i++){
				// SFX_STATE 0 mutes every source on this object; the default is on.
				if(PlayerPrefs.GetInt("SFX_STATE",1)==0)
					myAudio[i].volume=0;
				else
					myAudio[i].volume=RALVENIXGameConstants.sfx;
			}

	}

}
