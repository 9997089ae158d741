// Stand-in for the engine's physics: colliders, rigidbodies and the queries that the scripts use.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		internal static void Simulate()
		{
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
