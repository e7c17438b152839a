using UnityEngine;

/// <summary>
/// Moves its object along its own forward axis while enabled; SmartPedestrian turns it on and off.
/// </summary>
public class MoveForward : MonoBehaviour
{
	public float speed = 1.5f;

	void Update()
	{
		transform.position += transform.forward * speed * Time.deltaTime;
	}
}
