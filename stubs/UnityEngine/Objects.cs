// Stand-in for the Unity engine: objects, game objects, components and transforms of the live scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object equals null and tests false, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Copies the object with its components and children; references inside the copied tree point to the copies.
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<Object, Object>();
			// Only a GameObject can be cloned here, because the cast throws on a component. Unity
			// instead accepts a component, clones its game object and returns the copied
			// component.
			var copy = Copy(((GameObject)original).transform, null, map).gameObject;
			copy.name += "(Clone)";
			// Only fields holding an Object directly are remapped to their copies. Unity also
			// remaps Objects inside serialized arrays and lists.
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out var n))
							f.SetValue(c, n);
			return copy;
		}

		static Transform Copy(Transform t, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(t.name) { tag = t.tag, activeSelf_ = t.gameObject.activeSelf_ };
			map[t.gameObject] = g;
			map[t] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = t.localPosition;
			g.transform.localRotation = t.localRotation;
			foreach (var c in t.gameObject.components.Skip(1))
			{
				// The clone is shallow, so arrays and lists stay shared with the original, and
				// private unserialized fields keep their values. Unity's clone copies serialized
				// data, giving the copy its own arrays.
				var k = (Component)c.MemberwiseClone();
				k.gameObject_ = g;
				if (k is MonoBehaviour m) m.started = false;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (var child in t.children) Copy(child, g.transform, map);
			return g.transform;
		}

		// Destroyed at the frame's end, or that many seconds of game time later.
		public static void Destroy(Object obj, float t = 0f) => Host.destroys.Add((obj, Time.time + t));

		public static T[] FindObjectsOfType<T>() where T : Object => GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

		internal virtual void Kill() => destroyed = true;
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
			AddComponent<Transform>();
		}

		public string tag { get; set; } = "Untagged";
		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => activeSelf_;
		public bool activeInHierarchy => activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value) => activeSelf_ = value;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		// As Unity's serializer leaves them, public GUIStyle fields are never null.
		public Component AddComponent(Type type)
		{
			// No Awake or OnEnable runs here, whereas Unity calls Awake on an active object inside
			// AddComponent.
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject_ = this;
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null) f.SetValue(c, new GUIStyle());
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component[] GetComponentsInChildren(Type type) => transform.Below().SelectMany(t => t.gameObject.components).Where(type.IsInstanceOfType).ToArray();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();

		/// <summary>
		/// Only an exact name matches here. Unity also accepts a path with '/', and so does its
		/// Transform.Find.
		/// </summary>
		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

		// Calls the method of that name, private ones too, on every script of the object.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToArray()) Host.Call(b, methodName, value);
		}

		public Animation animation => GetComponent<Animation>();
		public Renderer renderer => GetComponent<Renderer>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		internal override void Kill()
		{
			destroyed = true;
			scene.Remove(this);
			foreach (var c in components) c.destroyed = true;
			foreach (var child in transform.children.ToArray()) child.gameObject.Kill();
			transform.parent?.children.Remove(transform);
		}
	}

	public class Component : Object
	{
		internal GameObject gameObject_;
		public GameObject gameObject => gameObject_;
		public Transform transform => gameObject_.transform;
		public override string name { get => gameObject_.name; set => gameObject_.name = value; }
		public string tag { get => gameObject_.tag; set => gameObject_.tag = value; }
		public Component GetComponent(Type type) => gameObject_.GetComponent(type);
		public T GetComponent<T>() => gameObject_.GetComponent<T>();
		public Component[] GetComponentsInChildren(Type type) => gameObject_.GetComponentsInChildren(type);
		public T[] GetComponentsInChildren<T>() => gameObject_.GetComponentsInChildren<T>();
		public void SendMessage(string methodName, object value = null) => gameObject_.SendMessage(methodName, value);

		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		internal override void Kill()
		{
			destroyed = true;
			gameObject_.components.Remove(this);
		}
	}

	public class Transform : Component
	{
		Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get => parent_;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parent_?.children.Remove(this);
				parent_ = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parent_ == null ? localPosition : parent_.TransformPoint(localPosition);
			set => localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parent_ == null ? localRotation : parent_.rotation * localRotation;
			set => localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 up => rotation * Vector3.up;
		public Vector3 TransformPoint(Vector3 p) => position + rotation * p;
		public Vector3 InverseTransformPoint(Vector3 p) => Quaternion.Inverse(rotation) * (p - position);
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void LookAt(Transform target) => LookAt(target.position);
		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 0)
				rotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		// This transform and those below it, inactive branches left out.
		internal IEnumerable<Transform> Below() => children.Where(c => c.gameObject.activeSelf).SelectMany(c => c.Below()).Prepend(this);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is only a flag, whereas Unity also calls OnEnable or OnDisable when it changes.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Call(this, methodName, null));
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public static void print(object message) => Console.WriteLine(message);
	}

	public sealed class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
