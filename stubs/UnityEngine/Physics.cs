// Stand-in for the Unity engine's physics and cameras, plain: rigidbodies integrated each fixed
// step (gravity is stored, not applied: there is no ground to land on), colliders as boxes from
// position, size and scale, trigger and collision messages (a body that runs into a collider with no
// body stops moving into it), raycasts, and wheel colliders that give their body grip and let it yaw
// with the wheels' steer angle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag;
		public bool isKinematic;
		[NonSerialized] internal Vector3 force;

		public void AddForce(Vector3 f) => force += f;

		/// <summary>A push away from the centre, fading to nothing at the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 center, float radius)
		{
			Vector3 d = transform.position - center;
			float falloff = radius > 0 ? Mathf.Clamp01(1 - d.magnitude / radius) : 1;
			AddForce(d.normalized * explosionForce * falloff);
		}

		public void Sleep() { velocity = angularVelocity = Vector3.zero; force = Vector3.zero; }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (var t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb) return rb; } return null; }
		}
		internal virtual Vector3 Center => Vector3.zero;
		internal virtual Vector3 Size => Vector3.one;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 Center => center;
		internal override Vector3 Size => size;
	}

	public class MeshCollider : Collider { }

	/// <summary>No box: while enabled with a radius over 0 its body stands on its wheels (no
	/// vertical motion), keeps grip and yaws with the steer angle of the front wheels.</summary>
	public class WheelCollider : Collider
	{
		public float steerAngle, radius = 0.5f, mass = 20;
	}

	public class Collision
	{
		public Collider collider { get; }
		public Collision(Collider other) { collider = other; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const float YawPerSteerDegree = 3f, SideGrip = 0.9f;
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static Dictionary<(int, int), (Collider a, Collider b)> contacts = new Dictionary<(int, int), (Collider, Collider)>();

		internal static void Clear() => contacts.Clear();

		public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
		{
			var key = (Math.Min(a, b), Math.Max(a, b));
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}
		static bool Ignored(int a, int b) => ignored.Contains((Math.Min(a, b), Math.Max(a, b)));

		internal static void Step(float dt)
		{
			foreach (var rb in Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToArray())
			{
				if (rb.isKinematic) { rb.force = Vector3.zero; continue; }
				rb.velocity += rb.force / rb.mass * dt;
				rb.force = Vector3.zero;
				Grip(rb, dt);
				rb.velocity *= Mathf.Clamp01(1 - rb.drag * dt);
				rb.transform.position += rb.velocity * dt;
				if (rb.angularVelocity.sqrMagnitude > 1e-8f)
					rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
			}
			Overlaps();
		}

		static void Grip(Rigidbody rb, float dt)
		{
			var wheels = rb.GetComponentsInChildren<WheelCollider>().Where(w => w.enabled && w.radius > 0).ToArray();
			if (wheels.Length == 0) return;
			Transform t = rb.transform;
			var front = wheels.Where(w => t.InverseTransformPoint(w.transform.position).z >= 0).ToArray();
			float steer = front.Length > 0 ? front.Average(w => w.steerAngle) : 0;
			float forwardSpeed = Vector3.Dot(rb.velocity, t.forward), side = Vector3.Dot(rb.velocity, t.right);
			float yaw = steer * YawPerSteerDegree * Mathf.Clamp(forwardSpeed / 5f, -1, 1) * dt;
			t.rotation = Quaternion.AngleAxis(yaw, t.up) * t.rotation;
			rb.velocity = t.forward * forwardSpeed + t.right * side * SideGrip;
		}

		static void Box(Collider c, out Vector3 center, out Vector3 half, out Quaternion rot)
		{
			Transform t = c.transform;
			center = t.TransformPoint(c.Center);
			Vector3 s = t.lossyScale, size = c.Size;
			half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
			rot = t.rotation;
		}

		static void Bounds(Collider c, out Vector3 min, out Vector3 max)
		{
			Box(c, out var center, out var half, out var rot);
			Vector3 ax = rot * Vector3.right, ay = rot * Vector3.up, az = rot * Vector3.forward;
			var ext = new Vector3(
				Math.Abs(ax.x) * half.x + Math.Abs(ay.x) * half.y + Math.Abs(az.x) * half.z,
				Math.Abs(ax.y) * half.x + Math.Abs(ay.y) * half.y + Math.Abs(az.y) * half.z,
				Math.Abs(ax.z) * half.x + Math.Abs(ay.z) * half.y + Math.Abs(az.z) * half.z);
			min = center - ext; max = center + ext;
		}

		static IEnumerable<Collider> Colliders() => Engine.Objects.Where(g => g.activeInHierarchy)
			.SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled && !(c is WheelCollider));

		/// <summary>Overlaps of every collider on a rigidbody with every other collider: new ones send
		/// OnTriggerEnter (one side a trigger) or OnCollisionEnter (neither), ended ones OnTriggerExit.</summary>
		static void Overlaps()
		{
			var all = Colliders().ToArray();
			var boxes = new Dictionary<Collider, (Vector3 min, Vector3 max, Rigidbody rb)>();
			foreach (var c in all) { Bounds(c, out var min, out var max); boxes[c] = (min, max, c.attachedRigidbody); }
			var now = new Dictionary<(int, int), (Collider, Collider)>();
			foreach (var a in all)
			{
				var ba = boxes[a];
				if (!ba.rb) continue;
				foreach (var b in all)
				{
					if (a == b) continue;
					var bb = boxes[b];
					if (bb.rb == ba.rb || Ignored(a.gameObject.layer, b.gameObject.layer)) continue;
					if (ba.max.x < bb.min.x || bb.max.x < ba.min.x || ba.max.y < bb.min.y || bb.max.y < ba.min.y || ba.max.z < bb.min.z || bb.max.z < ba.min.z) continue;
					var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
					now[key] = a.id < b.id ? (a, b) : (b, a);
				}
			}
			var old = contacts;
			contacts = now;
			foreach (var pair in now)
				if (!old.ContainsKey(pair.Key))
				{
					Block(pair.Value.Item1, pair.Value.Item2, boxes);
					Block(pair.Value.Item2, pair.Value.Item1, boxes);
					Notify(pair.Value.Item1, pair.Value.Item2, true);
				}
			foreach (var pair in old)
				if (!now.ContainsKey(pair.Key)) Notify(pair.Value.a, pair.Value.b, false);
		}

		/// <summary>A new solid contact of a body (not kinematic) with a collider that has no body takes
		/// away the body's velocity along the axis on which it last entered that collider's box.</summary>
		static void Block(Collider self, Collider other, Dictionary<Collider, (Vector3 min, Vector3 max, Rigidbody rb)> boxes)
		{
			var (a, b) = (boxes[self], boxes[other]);
			if (!a.rb || a.rb.isKinematic || b.rb || self.isTrigger || other.isTrigger) return;
			Vector3 v = a.rb.velocity, into = (b.min + b.max - a.min - a.max) * 0.5f;
			float[] speed = { v.x, v.y, v.z }, toward = { into.x, into.y, into.z };
			float[] overlap = { Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x), Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y), Math.Min(a.max.z, b.max.z) - Math.Max(a.min.z, b.min.z) };
			int axis = -1; float soonest = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				// How long ago the body crossed into the box on this axis, at its present speed.
				float since = overlap[i] / Math.Abs(speed[i]);
				if (speed[i] * toward[i] > 0 && since < soonest) { axis = i; soonest = since; }
			}
			if (axis >= 0) a.rb.velocity = new Vector3(axis == 0 ? 0 : v.x, axis == 1 ? 0 : v.y, axis == 2 ? 0 : v.z);
		}

		static void Notify(Collider a, Collider b, bool enter)
		{
			bool alive(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;
			if (!alive(a) || !alive(b)) return;
			bool trigger = a.isTrigger || b.isTrigger;
			if (!trigger && !enter) return;
			string message = trigger ? (enter ? "OnTriggerEnter" : "OnTriggerExit") : "OnCollisionEnter";
			Send(a, b, message, trigger);
			Send(b, a, message, trigger);
		}

		static void Send(Collider self, Collider other, string message, bool trigger)
		{
			if (!self.gameObject.activeInHierarchy) return;
			object arg = trigger ? (object)other : new Collision(other);
			self.gameObject.SendMessage(message, arg);
			var rb = self.attachedRigidbody;
			if (rb && rb.gameObject != self.gameObject && rb.gameObject.activeInHierarchy) rb.gameObject.SendMessage(message, arg);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = ~4) =>
			Cast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = ~4) =>
			Cast(ray, out hit, maxDistance, layerMask);

		/// <summary>The nearest box that the ray enters within the distance; boxes that hold the origin,
		/// and boxes scaled to nothing, are not hit.</summary>
		static bool Cast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default; float best = maxDistance; bool found = false;
			foreach (var c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Box(c, out var center, out var half, out var rot);
				if (half.x < 1e-5f || half.y < 1e-5f || half.z < 1e-5f) continue;
				var inv = Quaternion.Inverse(rot);
				Vector3 o = inv * (ray.origin - center), d = inv * ray.direction;
				float tmin = 0, tmax = float.PositiveInfinity; bool inside = true;
				for (int i = 0; i < 3 && tmax >= tmin; i++)
				{
					float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, hi = i == 0 ? half.x : i == 1 ? half.y : half.z;
					if (Math.Abs(oi) > hi) inside = false;
					if (Math.Abs(di) < 1e-9f) { if (Math.Abs(oi) > hi) tmax = -1; continue; }
					float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
					tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
				}
				if (inside || tmax < tmin || tmin > best) continue;
				best = tmin; found = true;
				hit = new RaycastHit { collider = c, distance = tmin, point = ray.origin + ray.direction * tmin, normal = -ray.direction };
			}
			return found;
		}

		/// <summary>A mouse press sends OnMouseDown to the collider under the pointer, through the
		/// active cameras from the highest depth down.</summary>
		internal static void SendMouseDown()
		{
			foreach (var cam in Camera.allCameras.OrderByDescending(c => c.depth))
				if (Cast(cam.ScreenPointToRay(Input.mousePosition), out var hit, cam.farClipPlane, cam.cullingMask & ~4)) { hit.collider.gameObject.SendMessage("OnMouseDown"); return; }
		}
	}

	/// <summary>A simple straight-ahead perspective projection.</summary>
	public class Camera : Behaviour
	{
		public const float Width = 800, Height = 480;
		public float fieldOfView = 60, farClipPlane = 1000;
		/// <summary>The layers this camera shows, and whose colliders its clicks reach.</summary>
		public int cullingMask = -1;
		/// <summary>Clicks go through the camera of the highest depth first.</summary>
		public float depth;
		float Focal => Height / 2 / Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) * Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
		public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
		public static Camera main => allCameras.FirstOrDefault(c => c.tag == "MainCamera") ?? allCameras.FirstOrDefault();

		public Ray ScreenPointToRay(Vector3 p) =>
			new Ray(transform.position, transform.rotation * new Vector3((p.x - Width / 2) / Focal, (p.y - Height / 2) / Focal, 1));

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			if (l.z <= 1e-5f) return new Vector3(0, 0, l.z);
			return new Vector3(Width / 2 + l.x / l.z * Focal, Height / 2 + l.y / l.z * Focal, l.z);
		}
	}
}
