// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour. Plain code written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] string objectName;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal int id = ++lastId;
		static int lastId;

		public virtual string name { get => objectName; set => objectName = value; }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && !this;
		public override int GetHashCode() => id;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o) => Engine.Destroy(o);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		public override string ToString() => name;
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] bool active = true;
		public Transform transform { get; }
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// A plain field with no range check in this stub, unlike Unity, whose layer property only
		/// takes 0 to 31 and logs an error for any other value.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			Engine.Register(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.Attach(this);
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

		/// <summary>As in Unity, components on inactive objects are left out unless asked for.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			SelfAndDescendants().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in transform.Children.ToArray())
				foreach (var g in child.gameObject.SelfAndDescendants()) yield return g;
		}

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		/// <summary>Calls the named method, private ones too, on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.OfType<MonoBehaviour>().ToArray())
				if (!c.destroyed) Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		[NonSerialized] GameObject owner;
		internal void Attach(GameObject g) => owner = g;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public string tag { get => owner.tag; set => owner.tag = value; }
		public T GetComponent<T>() => owner.GetComponent<T>();
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName, object value = null) => owner.SendMessage(methodName, value);
		/// <summary>Called by the engine when the object becomes active in the hierarchy.</summary>
		internal virtual void Activated() { }
	}

	public class Behaviour : Component
	{
		[NonSerialized] bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set { if (isEnabled == value) return; isEnabled = value; Engine.EnabledChanged(this); }
		}
		public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Engine.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) =>
			Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, null), methodName);
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);
		public void StopAllCoroutines() => Engine.StopCoroutines(this, null);

		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }

	/// <summary>Waits in scaled game time, so at timeScale 0 it waits.</summary>
	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal float resumeAt;
		internal int stepFrame;
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> Children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				bool was = gameObject.activeInHierarchy;
				// Only the world position and rotation are carried over to the new parent, so the
				// world scale changes under a scaled parent; Unity's parent setter also adjusts
				// the local scale to keep the world scale where it can.
				Vector3 p = position; Quaternion r = rotation;
				parentTransform?.Children.Remove(this);
				parentTransform = value;
				value?.Children.Add(this);
				position = p; rotation = r;
				if (was != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !was);
			}
		}
		public Transform root => parentTransform is null ? this : parentTransform.root;
		public int childCount => Children.Count;
		public IEnumerator GetEnumerator() => Children.ToList().GetEnumerator();

		/// <summary>Direct child by name, or a path such as "a/b".</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/')) { t = t.Children.FirstOrDefault(c => c.name == part); if (t is null) return null; }
			return t;
		}
		public Transform FindChild(string n) => Find(n);

		public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 position
		{
			get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 point) { Vector3 d = point - position; if (d.sqrMagnitude > 1e-8f) rotation = Quaternion.LookRotation(d, Vector3.up); }
		/// <summary>
		/// The offset is turned by the local rotation and added to the local position, so a scaled
		/// parent scales the world move; Unity's Translate in self space turns the offset by the
		/// world rotation and adds it to the world position unscaled.
		/// </summary>
		public void Translate(float x, float y, float z) => localPosition += localRotation * new Vector3(x, y, z);
		public void Translate(Vector3 v) => Translate(v.x, v.y, v.z);
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
	}

	/// <summary>
	/// The constructor ignores its type and AddComponent never reads this attribute, so no required
	/// component is added in this stub, unlike Unity, which adds each missing required component
	/// when the component is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
	/// <summary>Placeholder so the game's "using UnityEngine.UI" compiles; no UI type is used.</summary>
	public static class UINamespace { }
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>Placeholder so the game's "using UnityEngine.SocialPlatforms" compiles.</summary>
	public static class SocialNamespace { }
}
