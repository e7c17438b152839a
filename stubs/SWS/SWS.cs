// Stand-in for Simple Waypoint System (SWS.PathManager, SWS.bezierMove, SWS.minimalMove): while enabled a mover walks its transform from waypoint to waypoint of its path at `speed`, looping; ChangeSpeed changes the speed (0 stops it).
using UnityEngine;

namespace SWS
{
	public class PathManager : MonoBehaviour
	{
		public Transform[] waypoints = new Transform[0];
	}

	/// <summary>What both movers share (not an SWS type).</summary>
	public abstract class WaypointMover : MonoBehaviour
	{
		public PathManager pathContainer;
		public float speed = 5f;
		public int currentPoint;

		public void ChangeSpeed(float value)
		{
			speed = value;
		}

		protected void Update()
		{
			if (pathContainer == null || pathContainer.waypoints.Length == 0 || speed <= 0f)
				return;
			currentPoint %= pathContainer.waypoints.Length;
			Vector3 target = pathContainer.waypoints[currentPoint].position;
			Vector3 toTarget = target - transform.position;
			float step = speed * Time.deltaTime;
			if (toTarget.magnitude <= step)
			{
				transform.position = target;
				currentPoint = (currentPoint + 1) % pathContainer.waypoints.Length;
				return;
			}
			transform.LookAt(target);
			transform.position = transform.position + toTarget.normalized * step;
		}
	}

	public class bezierMove : WaypointMover
	{
	}

	public class minimalMove : WaypointMover
	{
	}
}
