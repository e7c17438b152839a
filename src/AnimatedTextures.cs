using UnityEngine;

public class AnimatedTextures : MonoBehaviour {
	public float uvAnimationSpeedX = 1;
	public float uvAnimationSpeedY = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The offset grows with Time.time, which keeps the texture scrolling. Using .material
		// gives this renderer its own material instance.
		Vector2 offset = new Vector2(uvAnimationSpeedX * Time.time, uvAnimationSpeedY * Time.time);
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
	}
}
