// Stand-in for Unity's engine: Object (name, destroyed-is-null comparison, Instantiate as a copy, Destroy, DontDestroyOnLoad, FindObjectOfType) and the field attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string mName = string.Empty;
		internal bool destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return mName; }
		internal virtual void SetName(string value) { mName = value; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed;
			bool yNull = (object)y == null || y.destroyed;
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		public static Object Instantiate(Object original) { return Clone(original); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

		// The object goes at the end of the current frame (EngineLoop.Frame).
		public static void Destroy(Object obj) { EngineLoop.ScheduleDestroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component c)
				go = c.gameObject;
			if (go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineLoop.objects)
			{
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				// Only components are matched. FindObjectOfType(typeof(GameObject)) gives null
				// here, whereas Unity returns an active GameObject.
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c))
						return c;
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		// Instantiate: a game object (or a component's object) is copied with its children and
		// components; serialized fields (public or [SerializeField]) are copied, references into the
		// copied hierarchy point at the copies. The copy is a root and wakes like a new object.
		static Object Clone(Object original)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			if (go == null && original is Component comp)
				go = comp.gameObject;
			if (go == null)
			{
				Object copy = original is Material m ? new Material(m) : (Object)original.MemberwiseClone();
				copy.destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root;
			EngineLoop.holdWake++;
			try
			{
				root = CopyTree(go, null, map);
				root.name = go.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, map, 0);
			}
			finally
			{
				EngineLoop.holdWake--;
			}
			if (EngineLoop.holdWake == 0)
				EngineLoop.ActivateTree(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, src.transform.GetType());
			dst.tag = src.tag;
			dst.activeSelfValue = src.activeSelfValue;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.CopyLocal(src.transform);
			if (parent != null)
				dst.transform.AttachTo(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b)
					((Behaviour)copy).enabledValue = b.enabledValue;
				dst.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children)
				CopyTree(child.gameObject, dst.transform, map);
			return dst;
		}

		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(object) };

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = src.GetType(); Array.IndexOf(engineBases, t) < 0; t = t.BaseType)
			{
				// The engine's own components keep all their state; scripts keep what Unity serializes.
				bool all = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!all && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
						continue;
					object value;
					if (CopyValue(f.GetValue(src), map, depth, out value))
						f.SetValue(dst, value);
				}
			}
		}

		static bool CopyValue(object v, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			if (v == null || v is string || v.GetType().IsValueType)
				return true;
			if (v is Object o)
			{
				Object mapped;
				if (map.TryGetValue(o, out mapped))
					result = mapped;
				return true;
			}
			Type t = v.GetType();
			if (v is Array a && a.Rank == 1)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (CopyValue(a.GetValue(i), map, depth, out e))
						copy.SetValue(e, i);
				}
				result = copy;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v)
				{
					object e;
					list.Add(CopyValue(item, map, depth, out e) ? e : null);
				}
				result = list;
				return true;
			}
			if (depth < 10 && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
				&& (t.Namespace == null || !t.Namespace.StartsWith("System")))
			{
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, copy, map, depth + 1);
				result = copy;
				return true;
			}
			// Not serialized by Unity: the copy keeps its own initial value.
			return false;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	// AddComponent of a script that carries it first adds the required component if missing.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type m_Type0;

		/// <summary>
		/// There is only a one-type constructor. Unity's RequireComponent also accepts two or three
		/// types, which AddComponent here would not add.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
