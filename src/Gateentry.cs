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
		// atStartOpen is never changed, so toggling always plays the opposite of the starting
		// state rather than alternating.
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
	}

}
