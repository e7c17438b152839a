// Stand-in for the iTS traffic system (TSSimpleCar, TSTrafficSpawner): a traffic car drives straight ahead until StopCarMovement; the spawner only keeps its settings (no traffic is spawned here).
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
}
