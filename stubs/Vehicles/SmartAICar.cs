// Stand-in for the Smart AI Car asset (SAICSmartAICar, SAICWaypointsContainer): while enabled the car drives from waypoint to waypoint, counting the ones it passes, unless its Rigidbody's position is frozen.
using System.Collections.Generic;
using UnityEngine;

public class SAICSmartAICar : MonoBehaviour
{
	public SAICWaypointsContainer waypointsContainer;
	public int currentWaypoint;
	public int totalWaypointPassed;
	public float motorInput;
	/// <summary>Cruising speed in metres per second.</summary>
	public float maxSpeed = 10f;

	void Update()
	{
		motorInput = 0f;
		if (waypointsContainer == null || waypointsContainer.waypoints.Count == 0 || totalWaypointPassed >= waypointsContainer.waypoints.Count)
			return;
		Rigidbody body = GetComponent<Rigidbody>();
		if (body != null && (body.constraints & RigidbodyConstraints.FreezePosition) == RigidbodyConstraints.FreezePosition)
			return;
		motorInput = 1f;
		Transform target = waypointsContainer.waypoints[currentWaypoint];
		Vector3 toTarget = target.position - transform.position;
		float step = maxSpeed * Time.deltaTime;
		if (toTarget.magnitude <= step)
		{
			transform.position = target.position;
			totalWaypointPassed++;
			currentWaypoint = (currentWaypoint + 1) % waypointsContainer.waypoints.Count;
			return;
		}
		transform.LookAt(target.position);
		transform.position = transform.position + toTarget.normalized * step;
	}
}

public class SAICWaypointsContainer : MonoBehaviour
{
	public List<Transform> waypoints = new List<Transform>();
}
