// Stand-in for the car-physics asset's VehicleControl (the player's car): a plain car model. Pedal inputs (accel, brake) and steer give speed (km/h) and motorRPM; Update moves and turns the transform and keeps the Rigidbody's velocity in step, so velocity checks, drag and a zeroed velocity work as on the real car.
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
	/// <summary>Throttle input, -1 (reverse) .. 1; set by the HUD's pedals.</summary>
	public float accel;
	/// <summary>Brake input, 0 .. 1.</summary>
	public float brake;
	/// <summary>Steering input, -1 (left) .. 1 (right).</summary>
	public float steer;
	/// <summary>Speed in km/h (never negative).</summary>
	public float speed;
	public float motorRPM;
	public float speedMultiplier = 1f;
	public float maxSpeed = 80f;
	public float acceleration = 25f;
	public float brakePower = 80f;
	public float maxTurnRate = 90f;
	public float idleRPM = 800f;
	public float maxRPM = 6000f;
	public bool isLeftBlinkerOn;
	public bool isRightBlinkerOn;
	float forwardSpeed;

	public void CarSteer(float value)
	{
		steer = Mathf.Clamp(value, -1f, 1f);
	}

	public void StartLeftBlinker(bool on)
	{
		isLeftBlinkerOn = on;
		if (on)
			isRightBlinkerOn = false;
	}

	public void StartRightBlinker(bool on)
	{
		isRightBlinkerOn = on;
		if (on)
			isLeftBlinkerOn = false;
	}

	void Update()
	{
		float dt = Time.deltaTime;
		Rigidbody body = GetComponent<Rigidbody>();
		if (body != null)
			forwardSpeed = Vector3.Dot(body.velocity, transform.forward) * 3.6f;
		float top = maxSpeed * speedMultiplier;
		forwardSpeed += Mathf.Clamp(accel, -1f, 1f) * acceleration * dt;
		forwardSpeed = Mathf.Clamp(forwardSpeed, -top / 4f, top);
		float slow = (Mathf.Clamp01(brake) * brakePower + (accel == 0f ? 5f : 0f)) * dt;
		forwardSpeed = Mathf.Abs(forwardSpeed) <= slow ? 0f : forwardSpeed - Mathf.Sign(forwardSpeed) * slow;
		if (body != null)
		{
			forwardSpeed *= Mathf.Clamp01(1f - body.drag * dt);
			if ((body.constraints & RigidbodyConstraints.FreezePosition) == RigidbodyConstraints.FreezePosition)
				forwardSpeed = 0f;
		}
		speed = Mathf.Abs(forwardSpeed);
		motorRPM = idleRPM + (maxRPM - idleRPM) * (top > 0f ? speed / top : 0f);
		float turn = steer * maxTurnRate * Mathf.Clamp01(speed / 20f) * Mathf.Sign(forwardSpeed) * dt;
		transform.eulerAngles = transform.eulerAngles + new Vector3(0f, turn, 0f);
		Vector3 velocity = transform.forward * (forwardSpeed / 3.6f);
		transform.position = transform.position + velocity * dt;
		if (body != null)
			body.velocity = velocity;
	}
}
