/*
 * Recolours a car by writing one palette material into a fixed slot of the body renderer, into an
 * optional decal slot, and into each door renderer that is present.
 */
using UnityEngine;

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
		// A random palette index is picked each time the object is enabled.
		SwitchColor(Random.Range(0,myMaterials.Length-1));
	}
	
	public void SwitchColor(int colorIndex)
	{
		if (body!= null) {
			// The materials array is a copy, so edits take effect only when it is assigned back.
			Material[] materials = body.GetComponent<Renderer>().materials;
			materials [myMaterialNumInOrder] = myMaterials [colorIndex];
			if (myDecalMaterials.Length>0){
				// The decal palette uses the same colour index, so it must be at least as long as
				// myMaterials.
				materials[myDecalMaterialNum] = myDecalMaterials[colorIndex];
			}
			body.GetComponent<Renderer>().materials = materials;
			if(leftDoor!=null){
				Material[] doorMaterials = leftDoor.GetComponent<Renderer>().materials;
				doorMaterials[leftDoorMaterilNum] = myMaterials[colorIndex];
				leftDoor.GetComponent<Renderer>().materials = doorMaterials; 
			}
			if(rightDoor!=null){
				Material[] doorMaterials = rightDoor.GetComponent<Renderer>().materials;
				doorMaterials[rightDoorMaterialNum] = myMaterials[colorIndex];
				rightDoor.GetComponent<Renderer>().materials = doorMaterials; 
			}
		}	
	}
}
