// Stand-in for the game engine (see README.md): plain physics. Bodies move by their velocity,
// under gravity where it is on, and pass through each other; touching colliders are reported once
// per contact. No collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public bool useGravity = true;

		public void AddForce(Vector3 force) { velocity = velocity + force * Time.frame; }
	}

	public class Collider : Component
	{
		public bool isTrigger;

		/// <summary>The body it belongs to: on its object or the nearest parent.</summary>
		internal Rigidbody body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody)
						return t.rigidbody;
				return null;
			}
		}

		/// <summary>The point of this shape nearest to p.</summary>
		internal virtual Vector3 Nearest(Vector3 p) { return p; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3 Nearest(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return d.magnitude <= radius ? p : transform.position + d.normalized * radius;
		}
	}

	/// <summary>A box of size times the object's scale, turned with the object.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 half { get { Vector3 s = transform.localScale; return new Vector3(size.x * s.x, size.y * s.y, size.z * s.z) / 2; } }

		internal Vector3[] Axes()
		{
			Quaternion r = transform.rotation;
			return new[] { r * new Vector3(1, 0, 0), r * new Vector3(0, 1, 0), r * new Vector3(0, 0, 1) };
		}

		internal override Vector3 Nearest(Vector3 p)
		{
			Vector3[] axes = Axes();
			Vector3 h = half, c = transform.position, result = c;
			float[] extent = { h.x, h.y, h.z };
			for (int i = 0; i < 3; i++)
				result = result + axes[i] * Math.Clamp(Vector3.Dot(p - c, axes[i]), -extent[i], extent[i]);
			return result;
		}

		/// <summary>Separating axis test between two turned boxes.</summary>
		internal bool Touches(BoxCollider other)
		{
			Vector3[] a = Axes(), b = other.Axes();
			List<Vector3> tests = new List<Vector3>(a);
			tests.AddRange(b);
			foreach (Vector3 u in a)
				foreach (Vector3 v in b)
					if (Vector3.Cross(u, v).magnitude > 1e-4f)
						tests.Add(Vector3.Cross(u, v).normalized);
			Vector3 d = other.transform.position - transform.position;
			foreach (Vector3 axis in tests)
				if (Math.Abs(Vector3.Dot(d, axis)) > Reach(a, half, axis) + Reach(b, other.half, axis) + 1e-4f)
					return false;
			return true;
		}

		static float Reach(Vector3[] axes, Vector3 h, Vector3 axis)
		{
			return Math.Abs(Vector3.Dot(axes[0], axis)) * h.x + Math.Abs(Vector3.Dot(axes[1], axis)) * h.y + Math.Abs(Vector3.Dot(axes[2], axis)) * h.z;
		}
	}

	public class Collision
	{
		internal Collider other;
		public Rigidbody rigidbody { get { return other.body; } }
		public GameObject gameObject { get { return rigidbody ? rigidbody.gameObject : other.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static bool Touch(Collider a, Collider b)
		{
			if (a is BoxCollider ba && b is BoxCollider bb)
				return ba.Touches(bb);
			if (a is BoxCollider)
				(a, b) = (b, a);
			// a is a sphere now.
			return Within(b, a.transform.position, ((SphereCollider)a).radius);
		}

		/// <summary>The nearest point of the collider lies within the sphere.</summary>
		static bool Within(Collider c, Vector3 center, float radius) { return Vector3.Distance(c.Nearest(center), center) <= radius + 1e-4f; }

		public static Collider[] OverlapSphere(Vector3 center, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Engine.Active<Collider>())
				if (Within(c, center, radius))
					found.Add(c);
			return found.ToArray();
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody r in Engine.Active<Rigidbody>()) {
				if (r.useGravity)
					r.velocity = r.velocity + gravity * dt;
				r.velocity = r.velocity * Math.Max(0, 1 - r.drag * dt);
				r.transform.position = r.transform.position + r.velocity * dt;
			}
			List<Collider> all = Engine.Active<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.body, rb = b.body;
					if (a.gameObject == b.gameObject || (!ra && !rb) || (ra && ra == rb) || !Touch(a, b))
						continue;
					now.Add((a, b));
					if (!contacts.Contains((a, b))) {
						Tell(a, b);
						Tell(b, a);
					}
				}
			contacts = now;
		}

		/// <summary>The body's object, or the collider's where it has none, hears of the contact.</summary>
		static void Tell(Collider self, Collider other)
		{
			if (!self || !other)
				return;
			GameObject hearer = self.body ? self.body.gameObject : self.gameObject;
			bool trigger = self.isTrigger || other.isTrigger;
			foreach (Component c in hearer.components.ToArray())
				Engine.Send(c, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision { other = other });
		}
	}
}
