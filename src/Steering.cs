using UnityEngine;

/// <summary>
/// On-screen steering wheel. Input sets angle, the wheel's turn in degrees; GetAngle gives it as
/// about -1 (full left) .. 1 (full right) for VehicleControl.CarSteer.
/// </summary>
public class Steering : MonoBehaviour
{
	public float maximumSteeringAngle = 200f;
	public float angle;

	public float GetAngle()
	{
		return Mathf.Clamp(angle / maximumSteeringAngle, -1f, 1f);
	}
}
