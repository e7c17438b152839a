using UnityEngine;

public class ColorChanger : MonoBehaviour {


	public int curColor;
	public Color[] myColors;
	public Material myMaterial;

	public bool colorChanged;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Releasing all touches re-arms the change, so one four-finger touch steps one colour.
		if(Input.touchCount==0){
			colorChanged=false;
		}

		if(Input.touchCount>=4 && colorChanged==false){
			colorChanged=true;
			myMaterial.color=myColors[curColor];
			curColor++;
			// Wraps back to the first colour after the last.
			if(curColor>myColors.Length-1){
				curColor=0;
			}
		}

	}
}
