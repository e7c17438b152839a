using UnityEngine;

/// <summary>
/// On-screen steering wheel. A drag (Turn) sets angle, the wheel's turn in degrees; GetAngle gives it as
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

	/// <summary>
	/// A drag on the wheel: turns it this far towards full lock (maximumSteeringAngle), -1 (full left)
	/// .. 1 (full right); 0 puts it back in the centre.
	/// </summary>
	public void Turn(float turn)
	{
		angle = Mathf.Clamp(turn, -1f, 1f) * maximumSteeringAngle;
	}
}
