/*
 * Registers itself as the shared instance. On Awake it moves every car onto the first car's
 * position and rotation, raising each one by a per-index height offset.
 */
using UnityEngine;

public class AllCarsContainer : MonoBehaviour 
{
	public static AllCarsContainer instance;

	[HideInInspector]
	public float[] positionOffsets;
	public GameObject[] allCars;

	void Awake ()
	{
		instance = this;
		transform.localScale = Vector3.one;

		//init position offsets
		positionOffsets = new float[]{0,0,	0.13f,	0.11f, 				0,0,				0,0,			0.13f,					0,0};
		// positionOffsets has 11 entries, so allCars can hold at most 11 cars.
		for(int i=0;i<allCars.Length;i++)
		{
			allCars[i].transform.position = new Vector3(allCars[0].transform.position.x, allCars[0].transform.position.y+positionOffsets[i], allCars[0].transform.position.z);
			allCars[i].transform.localEulerAngles = allCars[0].transform.localEulerAngles;
		}
	}

	void Start ()
	{
	}

	void Update ()
	{
	}
}
