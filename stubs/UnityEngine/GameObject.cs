// Stand-in for Unity's engine: GameObject (name, tag, active state, components, Find, SendMessage), Component and Behaviour.enabled.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform tf;
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;

		/// <summary>
		/// A plain field, so any string is kept, including through the Component.tag setter; in
		/// Unity, setting a tag that is not defined in the project throws.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, typeof(Transform)) { }

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, Type transformType)
		{
			this.name = name;
			tf = (Transform)Activator.CreateInstance(transformType, true);
			Attach(tf);
			EngineLoop.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public Transform transform { get { return tf; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get { return activeSelfValue && (tf.parentTf == null || tf.parentTf.go.activeInHierarchy); }
		}

		// Switching an object on wakes its scripts (Awake, OnEnable) and those of its active
		// children; switching it off calls OnDisable and stops their coroutines.
		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			bool now = activeInHierarchy;
			if (was && !now)
				EngineLoop.DeactivateTree(this);
			else if (!was && now)
				EngineLoop.ActivateTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(RectTransform) && !(tf is RectTransform))
			{
				tf = tf.ReplaceWith(new RectTransform());
				components[0] = tf;
				return tf;
			}
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (c is MonoBehaviour mb && EngineLoop.holdWake == 0 && activeInHierarchy)
				EngineLoop.Wake(mb);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (Component c in components)
				if (c is T t)
					found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		// Without includeInactive only objects active in the hierarchy are searched, as in Unity.
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			if (includeInactive || activeInHierarchy)
				Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			foreach (Component c in go.components)
				if (c is T t)
					found.Add(t);
			foreach (Transform child in go.tf.children)
				if (includeInactive || child.go.activeSelfValue)
					Collect(child.go, includeInactive, found);
		}

		// Finds an active object by name, or by a path of names ("Parent/Child", "/Root/Child").
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			bool rooted = name.StartsWith("/");
			int first = rooted ? 1 : 0;
			foreach (GameObject go in EngineLoop.objects)
			{
				if (go.destroyed || go.name != parts[first] || (rooted && go.tf.parentTf != null) || !go.activeInHierarchy)
					continue;
				Transform t = go.tf;
				for (int i = first + 1; t != null && i < parts.Length; i++)
				{
					Transform next = null;
					foreach (Transform child in t.children)
						if (child.go.activeSelfValue && child.go.name == parts[i])
						{
							next = child;
							break;
						}
					t = next;
				}
				if (t != null)
					return t.go;
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		// Calls the named method (any visibility, no parameter or one) on every script of this
		// object. As in Unity, inactive objects get no messages.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (destroyed || !activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed)
					continue;
				System.Reflection.MethodInfo m = Messages.Find(mb.GetType(), methodName, true);
				if (m == null)
					continue;
				received = true;
				Messages.Call(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tf; } }

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		internal override string GetName() { return go != null ? go.name : base.GetName(); }

		internal override void SetName(string value)
		{
			if (go != null)
				go.name = value;
			else
				base.SetName(value);
		}

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		// A script switched on or off while its object is active gets OnEnable or OnDisable.
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value)
					return;
				enabledValue = value;
				if (this is MonoBehaviour mb)
					EngineLoop.EnabledChanged(mb);
			}
		}
	}
}
