using UnityEngine;

/// <summary>
/// The garage camera's orbit (Orbit) with the garage's turntable: garageBaseObject is the parent
/// of the shown car, and ResetPos puts the camera back to where it started.
/// </summary>
public class MouseOrbitImproved : Orbit
{
	public Transform garageBaseObject;
	Vector3 startPosition;
	Quaternion startRotation;

	void Awake()
	{
		startPosition = transform.position;
		startRotation = transform.rotation;
	}

	public void ResetPos()
	{
		transform.position = startPosition;
		transform.rotation = startRotation;
		x = startRotation.eulerAngles.y;
		y = startRotation.eulerAngles.x;
	}
}
