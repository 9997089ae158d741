// Stand-in for the engine's physics, no more than the game needs: colliders are axis-aligned
// boxes (rotation ignored), bodies fall and rest on what is below them, trigger and collision
// messages are sent, and SphereCast looks straight down.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		internal virtual void Bounds(out Vector3 min, out Vector3 max)
		{
			min = max = transform.position;
		}

		protected void Box(Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
		{
			var scale = transform.localScale;
			var middle = transform.position + new Vector3(center.x * scale.x, center.y * scale.y, center.z * scale.z);
			var half = new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) * 0.5f;
			min = middle - half;
			max = middle + half;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Box(center, size, out min, out max);
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Box(center, new Vector3(radius * 2, height, radius * 2), out min, out max);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;

		internal float fallSpeed;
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
		const float Gravity = 9.81f;
		const float Contact = 0.01f;

		/// <summary>
		/// The pairs that overlapped or touched in the last step, and whether as a trigger.
		/// </summary>
		static Dictionary<KeyValuePair<Collider, Collider>, bool> contacts = new Dictionary<KeyValuePair<Collider, Collider>, bool>();

		internal static void Simulate()
		{
			var colliders = Engine.FindAll<Collider>().ToList();
			foreach (var body in Engine.FindAll<Rigidbody>()) {
				if (!body.isKinematic) {
					Fall(body, colliders);
				}
			}

			// Each collider's box and whether it moves, taken once for all the pairs.
			var min = new Vector3[colliders.Count];
			var max = new Vector3[colliders.Count];
			var moving = new bool[colliders.Count];
			for (int i = 0; i < colliders.Count; i++) {
				colliders[i].Bounds(out min[i], out max[i]);
				moving[i] = Moving(colliders[i]);
			}

			var now = new Dictionary<KeyValuePair<Collider, Collider>, bool>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					var a = colliders[i];
					var b = colliders[j];
					bool trigger = a.isTrigger || b.isTrigger;
					if (a.gameObject == b.gameObject || !trigger && !moving[i] && !moving[j] || !Touch(min[i], max[i], min[j], max[j], trigger ? 0 : Contact)) {
						continue;
					}
					var pair = new KeyValuePair<Collider, Collider>(a, b);
					now[pair] = trigger;
					if (!contacts.ContainsKey(pair)) {
						if (trigger) {
							a.gameObject.SendMessage("OnTriggerEnter", b);
							b.gameObject.SendMessage("OnTriggerEnter", a);
						} else {
							a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b });
							b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a });
						}
					}
				}
			}
			foreach (var contact in contacts) {
				var a = contact.Key.Key;
				var b = contact.Key.Value;
				if (contact.Value && !now.ContainsKey(contact.Key) && a != null && b != null) {
					a.gameObject.SendMessage("OnTriggerExit", b);
					b.gameObject.SendMessage("OnTriggerExit", a);
				}
			}
			contacts = now;
		}

		static bool Moving(Collider c)
		{
			var body = c.GetComponent<Rigidbody>();
			return body != null && !body.isKinematic;
		}

		static bool Touch(Vector3 minA, Vector3 maxA, Vector3 minB, Vector3 maxB, float margin)
		{
			return minA.x < maxB.x && minB.x < maxA.x && minA.z < maxB.z && minB.z < maxA.z
				&& minA.y < maxB.y + margin && minB.y < maxA.y + margin;
		}

		/// <summary>
		/// Under gravity; a body that is not a trigger rests on the top of a collider below it.
		/// </summary>
		static void Fall(Rigidbody body, List<Collider> colliders)
		{
			body.fallSpeed += Gravity * Time.deltaTime;
			float drop = body.fallSpeed * Time.deltaTime;
			var own = body.GetComponent<Collider>();
			if (own != null && !own.isTrigger) {
				Vector3 min, max;
				own.Bounds(out min, out max);
				var below = Below(new Vector3(min.x, min.y + Contact, min.z), max, colliders);
				if (below != null) {
					Vector3 floorMin, floorMax;
					below.Bounds(out floorMin, out floorMax);
					if (min.y - drop <= floorMax.y) {
						drop = min.y - floorMax.y;
						body.fallSpeed = 0;
					}
				}
			}
			body.transform.position -= new Vector3(0, drop, 0);
		}

		/// <summary>
		/// The highest collider that is not a trigger, overlaps the box's footprint and has its
		/// top under the box's bottom.
		/// </summary>
		static Collider Below(Vector3 min, Vector3 max, List<Collider> colliders)
		{
			Collider found = null;
			float top = float.MinValue;
			foreach (var c in colliders) {
				Vector3 otherMin, otherMax;
				c.Bounds(out otherMin, out otherMax);
				if (!c.isTrigger && otherMax.y <= min.y && otherMax.y > top
					&& min.x < otherMax.x && otherMin.x < max.x && min.z < otherMax.z && otherMin.z < max.z) {
					found = c;
					top = otherMax.y;
				}
			}
			return found;
		}

		/// <summary>
		/// Looks straight down from the sphere: the nearest collider under it.
		/// </summary>
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo)
		{
			var reach = new Vector3(radius, 0, radius);
			var found = Below(origin - reach, origin + reach, Engine.FindAll<Collider>().ToList());
			hitInfo = new RaycastHit { collider = found };
			return found != null;
		}
	}
}
