// Stand-in for the Unity engine (not on this machine): plain physics. Colliders are axis-aligned
// boxes; a new overlap sends OnTriggerEnter (either is a trigger) or OnCollisionEnter to both
// objects. Rigidbodies and navigation agents move their objects; there is no gravity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Collider : Behaviour {
		public bool isTrigger;
		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual Vector3 Size { get { return Vector3.zero; } }
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center { get { return transform.TransformPoint(center); } }
		internal override Vector3 Size { get { Vector3 s = Vector3.Scale(size, transform.lossyScale); return new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)); } }
	}

	public class Collision {
		public GameObject gameObject { get; internal set; }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1f;

		/// <summary>A force applied over one physics step of 0.02 s.</summary>
		public void AddForce (Vector3 force) { velocity += force / mass * 0.02f; }
	}

	/// <summary>Moves its object straight toward the destination (no mesh to path over).</summary>
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		Vector3? destination;

		/// <summary>
		/// SetDestination here always returns true, where Unity's returns false when the
		/// destination cannot be set. Stop here drops the destination, where Unity's Stop halts the
		/// agent but keeps its path.
		/// </summary>
		public bool SetDestination (Vector3 target) { destination = target; return true; }
		public void Stop () { destination = null; }

		internal void Move (float dt) {
			if (destination == null) return;
			transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * dt);
			if (transform.position == destination.Value) destination = null;
		}
	}

	static class Physics {
		internal static readonly HashSet<long> contacts = new HashSet<long>();

		internal static void Step (float dt) {
			List<GameObject> live = Engine.Live();
			foreach (Rigidbody body in live.SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
				body.transform.position += body.velocity * dt;
			foreach (NavMeshAgent agent in live.SelectMany(g => g.components.OfType<NavMeshAgent>()).Where(a => a.enabled).ToList())
				agent.Move(dt);

			List<Collider> colliders = live.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (a.transform.root == b.transform.root || !Overlap(a, b)) continue;
					long key = (long)a.id << 32 | (uint)b.id;
					now.Add(key);
					if (contacts.Contains(key)) continue;
					// Unity sends these messages only when at least one of the two colliders has a
					// Rigidbody. This stub sends them for any overlapping enabled pair.
					if (a.isTrigger || b.isTrigger) {
						Engine.Send(a.gameObject, "OnTriggerEnter", true, b, false);
						Engine.Send(b.gameObject, "OnTriggerEnter", true, a, false);
					} else {
						Engine.Send(a.gameObject, "OnCollisionEnter", true, new Collision { gameObject = b.gameObject }, false);
						Engine.Send(b.gameObject, "OnCollisionEnter", true, new Collision { gameObject = a.gameObject }, false);
					}
				}
			contacts.Clear();
			contacts.UnionWith(now);
		}

		static bool Overlap (Collider a, Collider b) {
			Vector3 d = a.Center - b.Center, s = (a.Size + b.Size) / 2f;
			return System.Math.Abs(d.x) <= s.x && System.Math.Abs(d.y) <= s.y && System.Math.Abs(d.z) <= s.z;
		}
	}
}
