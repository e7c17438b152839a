/*
 * Each time the object is enabled, hides every child not named "Image", then reveals them one by
 * one, 0.06 seconds apart.
 */
using UnityEngine;
using System.Collections;

public class AnimatedLevels : MonoBehaviour {
	/// <summary>
	/// The array has ten fixed slots, and ActivateLevels walks all ten.
	/// </summary>
	GameObject[] levels = new GameObject[10];

	void Start () {
		
	}
	
	void OnEnable()
	{
		int count = 0;
		foreach(Transform child in transform)
		{
			if(child.gameObject.name != "Image")
			{
				levels[count] = child.gameObject;
				child.gameObject.SetActive(false);
				count++;
			}
		}
		StartCoroutine("ActivateLevels");
	}

	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator ActivateLevels()
	{
		for(int i=0;i<levels.Length;i++)
		{
			yield return new WaitForSeconds(0.06f);
			levels[i].SetActive(true);
		}
	}
}
