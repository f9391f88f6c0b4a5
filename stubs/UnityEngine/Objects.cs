// Stand-in for the Unity engine, not Unity: the scene's objects and the base classes of scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool Exists => !destroyed;

		public static implicit operator bool(Object o) => (object)o != null && o.Exists;

		public static void Destroy(Object o)
		{
			o.destroyed = true;
			// The object goes at once here, while Unity destroys it after the current Update loop.
			Engine.objects.Remove(o as GameObject);
		}

		/// <summary>
		/// This copies only the object's own components, each shallowly, and no child objects;
		/// Unity's Instantiate also clones the children.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in source.components)
			{
				var k = (Component)c.MemberwiseClone();
				if (k is MonoBehaviour m)
					m.awoken = m.started = false;
				copy.Attach(k);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this, name = name };
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		/// <summary>
		/// Deactivating sends no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy)
				foreach (var c in components.ToArray())
					(c as MonoBehaviour)?.Wake();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (activeInHierarchy)
				(c as MonoBehaviour)?.Wake();
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);

		public void SendMessage(string methodName) => SendMessage(methodName, new object[0]);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, new[] { value });

		void SendMessage(string methodName, object[] args)
		{
			bool received = false;
			foreach (var c in components.ToArray())
				received |= c is MonoBehaviour m && m.Call(methodName, args);
			// When no script takes the message, Unity logs an error, while this throws
			// MissingMethodException.
			if (!received)
				throw new MissingMethodException(name, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool Exists => !destroyed && gameObject.Exists;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Animation animation => GetComponent<Animation>();
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 forward = new Vector3(0, 0, 1);
		public Transform parent;
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get => on;
			set
			{
				bool was = on;
				on = value;
				if (value && !was && gameObject.activeInHierarchy)
					(this as MonoBehaviour)?.Call("OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
		public static void print(object message) => Console.WriteLine(message);

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Call("Awake");
			}
			if (enabled)
				Call("OnEnable");
		}

		// Calls a message by name, public or not, as Unity does; false when the script has none.
		internal bool Call(string method, params object[] args)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return m != null;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
