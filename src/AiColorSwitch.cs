using UnityEngine;

/// <summary>
/// Gives an AI car one random colour across body, decal slot and doors. A non-empty
/// myDecalMaterials must line up index by index with myMaterials.
/// </summary>
public class AiColorSwitch : MonoBehaviour {
	public Renderer body;
	public Material[] myMaterials;
	public Material[] myDecalMaterials;
	public Renderer leftDoor;
	public Renderer rightDoor;
	public int leftDoorMaterilNum;
	public int rightDoorMaterialNum;

	public int myMaterialNumInOrder;
	public int myDecalMaterialNum;
	// Use this for initialization
	void OnEnable () {
		// Integer Random.Range excludes its upper bound, so indices 0 to Length-2 are picked.
		SwitchColor(Random.Range(0,myMaterials.Length-1));
	}
	
	public void SwitchColor(int num)
	{
		if (body!= null) {
			// Renderer.materials returns a copy, so the array is edited and then assigned back.
			Material[] materials = body.GetComponent<Renderer>().materials;
			materials [myMaterialNumInOrder] = myMaterials [num];
			if (myDecalMaterials.Length>0){
				materials[myDecalMaterialNum] = myDecalMaterials[num];
			}
			body.GetComponent<Renderer>().materials = materials;
			if(leftDoor!=null){
				Material[] mymaterial = leftDoor.GetComponent<Renderer>().materials;
				mymaterial[leftDoorMaterilNum] = myMaterials[num];
				leftDoor.GetComponent<Renderer>().materials = mymaterial; 
			}
			if(rightDoor!=null){
				Material[] mymaterial = rightDoor.GetComponent<Renderer>().materials;
				mymaterial[rightDoorMaterialNum] = myMaterials[num];
				rightDoor.GetComponent<Renderer>().materials = mymaterial; 
			}
		}	
	}
}
