using UnityEngine;

public class Gateentry : MonoBehaviour {


	Animator gateanim;

	public bool atStartOpen;
	public bool isRight;

	// Use this for initialization
	void Start () {
		// Right and left gates use separate clips, so isRight must match the model.
		gateanim = gameObject.GetComponent<Animator> ();
		if(atStartOpen){
			if(isRight){
				gateanim.Play("openright");
			}else{
				gateanim.Play("openleft");}
		}else{
			if (isRight) {
				gateanim.Play ("close");
			} else {
				gateanim.Play ("closeleft");
			}
		}
		
	}

	public void toggleGate(){
		// atStartOpen is flipped at the end, so each call plays the opposite of the last state.
		if (atStartOpen) {
			if (isRight) {
				gateanim.Play ("close");
			} else {
				gateanim.Play ("closeleft");
			}
		} else {
			if (isRight) {
				gateanim.Play ("openright");
			} else {
				gateanim.Play ("openleft");
			}
		}
		atStartOpen = !atStartOpen;
	}

}
