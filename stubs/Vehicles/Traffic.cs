// Stand-in for the iTS traffic system (TSSimpleCar, TSTrafficSpawner): a traffic car drives straight ahead until StopCarMovement; the spawner takes cars that leave its range back to itself (no traffic is spawned here).
using UnityEngine;

public class TSSimpleCar : MonoBehaviour
{
	/// <summary>Speed in metres per second.</summary>
	public float speed = 8f;
	public bool stopped;

	public void StopCarMovement()
	{
		stopped = true;
	}

	void Update()
	{
		if (!stopped)
			transform.position = transform.position + transform.forward * (speed * Time.deltaTime);
	}
}

public class TSTrafficSpawner : MonoBehaviour
{
	public float MaxDistance = 180f;

	/// <summary>Keeps the traffic near the player: a car farther than MaxDistance from the main camera goes back to the spawner.</summary>
	void Update()
	{
		if (Camera.main == null)
			return;
		foreach (TSSimpleCar car in FindObjectsOfType<TSSimpleCar>())
			if (Vector3.Distance(car.transform.position, Camera.main.transform.position) > MaxDistance)
				car.transform.position = transform.position;
	}
}
