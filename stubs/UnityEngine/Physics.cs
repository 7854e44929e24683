// Stand-in for Unity's physics engine: rigidbodies under gravity and drag, axis-aligned box
// colliders, solid contacts that push a moving body out and send OnCollisionEnter, and triggers
// that send OnTriggerEnter / OnTriggerExit, all in the engine stand-in's fixed steps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag;
		public float mass = 1;
		public bool isKinematic;
		[NonSerialized] internal Vector3 m_pendingAcceleration;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: m_pendingAcceleration += force / mass; break;
				case ForceMode.Acceleration: m_pendingAcceleration += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal bool Takes { get { return enabled && !m_destroyed && gameObject.activeInHierarchy; } }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// The box stays axis-aligned because rotation moves only its center, whereas Unity's
		/// BoxCollider turns with its transform.
		/// </summary>
		internal override Bounds WorldBounds
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale);
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public sealed class Collision
	{
		public Collider collider { get; internal set; }
	}

	public sealed class HingeJoint : Component { }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { s_touching.Clear(); }

		internal static void Step(float dt)
		{
			var colliders = new List<Collider>();
			var bodies = new List<Rigidbody>();
			foreach (var go in Engine.Objects)
				if (go.activeInHierarchy)
					foreach (var c in go.m_components)
					{
						if (c is Collider col && col.enabled) colliders.Add(col);
						if (c is Rigidbody rb) bodies.Add(rb);
					}

			foreach (var rb in bodies)
			{
				if (rb.isKinematic) { rb.m_pendingAcceleration = Vector3.zero; continue; }
				rb.velocity += gravity * dt;
				rb.velocity += rb.m_pendingAcceleration * dt;
				rb.m_pendingAcceleration = Vector3.zero;
				rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
				rb.transform.position += rb.velocity * dt;
				// Only the z component of angularVelocity is applied, read as radians per second.
				// Unlike in Unity, x and y never rotate the body here.
				if (rb.angularVelocity.z != 0)
					rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.z * dt / Mathf.Deg2Rad, Vector3.forward) * rb.transform.rotation;
			}

			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			var moving = colliders.Where(c => c.attachedRigidbody != null).ToList();
			foreach (var a in moving)
				foreach (var b in colliders)
				{
					if (a == b || (b.attachedRigidbody != null && b.attachedRigidbody == a.attachedRigidbody)) continue;
					var key = Key(a, b);
					if (now.Contains(key)) continue;
					if (!a.WorldBounds.Intersects(b.WorldBounds)) continue;
					if (!a.isTrigger && !b.isTrigger) PushOut(a, b);
					now.Add(key);
					if (!s_touching.Contains(key)) entered.Add(key);
				}

			var left = s_touching.Where(k => !now.Contains(k) && k.Item1.Takes && k.Item2.Takes).ToList();
			s_touching = now;
			foreach (var (a, b) in entered)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				Notify(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
			}
			// Only trigger exits are reported: OnCollisionExit and the Stay messages, which Unity
			// sends, are never sent here.
			foreach (var (a, b) in left)
				if (a.isTrigger || b.isTrigger) Notify(a, b, "OnTriggerExit");
		}

		static (Collider, Collider) Key(Collider a, Collider b)
		{
			return a.m_id < b.m_id ? (a, b) : (b, a);
		}

		static void Notify(Collider a, Collider b, string message)
		{
			bool trigger = message != "OnCollisionEnter";
			if (a.Takes) Engine.SendTo(a.gameObject, message, trigger ? (object)b : new Collision { collider = b });
			if (b.Takes) Engine.SendTo(b.gameObject, message, trigger ? (object)a : new Collision { collider = a });
		}

		/// <summary>Moves a dynamic body out of a solid collider along the shallowest axis and stops its motion into it.</summary>
		static void PushOut(Collider a, Collider b)
		{
			var ra = a.attachedRigidbody;
			var rb = b.attachedRigidbody;
			Collider mover = ra != null && !ra.isKinematic ? a : rb != null && !rb.isKinematic ? b : null;
			if (mover == null) return;
			Collider other = mover == a ? b : a;
			var body = mover.attachedRigidbody;
			Bounds m = mover.WorldBounds, o = other.WorldBounds;
			float right = o.max.x - m.min.x, left = m.max.x - o.min.x, up = o.max.y - m.min.y, down = m.max.y - o.min.y;
			float best = Math.Min(Math.Min(right, left), Math.Min(up, down));
			Vector3 push = best == up ? new Vector3(0, up) : best == down ? new Vector3(0, -down) : best == right ? new Vector3(right, 0) : new Vector3(-left, 0);
			body.transform.position += push;
			Vector3 v = body.velocity;
			if (push.y > 0 && v.y < 0 || push.y < 0 && v.y > 0) v.y = 0;
			if (push.x > 0 && v.x < 0 || push.x < 0 && v.x > 0) v.x = 0;
			body.velocity = v;
		}
	}
}
