// Stand-in for UnityEngine's physics types: Physics, RaycastHit, Rigidbody, colliders and Collision. Nothing is simulated; the components keep their state and the player reports contacts (Engine.Trigger/Collide).
namespace UnityEngine
{
	public static class Physics
	{
		/// <summary>No collision geometry exists here, so a ray never hits anything.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; }
	}

	public enum RigidbodyConstraints { None = 0, FreezePosition = 14 }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool freezeRotation { get; set; }
		public RigidbodyConstraints constraints { get; set; }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider { }

	/// <summary>What OnCollisionEnter receives: the other object's side of the contact.</summary>
	public class Collision
	{
		public Collision(GameObject other)
		{
			gameObject = other;
			collider = other.GetComponent<Collider>();
		}

		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;
		public Collider collider { get; }
	}
}
