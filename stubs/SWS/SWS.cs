// Stand-in for Simple Waypoint System (SWS.PathManager, SWS.bezierMove, SWS.minimalMove): while enabled a mover walks its transform from waypoint to waypoint of its path, looping: minimalMove at `speed` metres per second, bezierMove in SWS's time mode (as AIController drives it: `speed` is the seconds for one lap, so lower is faster); ChangeSpeed changes the value (0 stops it).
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
			float step = MetresPerSecond() * Time.deltaTime;
			if (toTarget.magnitude <= step)
			{
				transform.position = target;
				currentPoint = (currentPoint + 1) % pathContainer.waypoints.Length;
				return;
			}
			transform.LookAt(target);
			transform.position = transform.position + toTarget.normalized * step;
		}

		protected virtual float MetresPerSecond()
		{
			return speed;
		}
	}

	public class bezierMove : WaypointMover
	{
		protected override float MetresPerSecond()
		{
			float lap = 0f;
			Transform[] points = pathContainer.waypoints;
			for (int i = 0; i < points.Length; i++)
				lap += Vector3.Distance(points[i].position, points[(i + 1) % points.Length].position);
			return lap / speed;
		}
	}

	public class minimalMove : WaypointMover
	{
	}
}
