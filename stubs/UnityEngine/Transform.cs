// Stand-in for Unity's engine: Transform (parent and children, Find, GetChild, local and world position, rotation, scale) and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTf;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 mLocalPosition;
		Quaternion mLocalRotation = Quaternion.identity;
		Vector3 mLocalScale = Vector3.one;

		public Transform parent
		{
			get { return parentTf; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		// Moving an object under another keeps where it is in the world unless told otherwise;
		// its scripts are woken or switched off if that changes whether it is active.
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentTf)
				return;
			bool was = go.activeInHierarchy;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (parentTf != null)
				parentTf.children.Remove(this);
			parentTf = null;
			if (p != null)
				AttachTo(p);
			if (worldPositionStays)
			{
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				position = pos;
				rotation = rot;
				mLocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool now = go.activeInHierarchy;
			if (was && !now)
				EngineLoop.DeactivateTree(go);
			else if (!was && now)
				EngineLoop.ActivateTree(go);
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		internal void AttachTo(Transform p)
		{
			parentTf = p;
			p.children.Add(this);
		}

		internal void CopyLocal(Transform from)
		{
			mLocalPosition = from.mLocalPosition;
			mLocalRotation = from.mLocalRotation;
			mLocalScale = from.mLocalScale;
		}

		// AddComponent<RectTransform> turns an object's Transform into a RectTransform, as in Unity.
		internal Transform ReplaceWith(Transform t)
		{
			t.go = go;
			t.CopyLocal(this);
			t.parentTf = parentTf;
			if (parentTf != null)
				parentTf.children[parentTf.children.IndexOf(this)] = t;
			t.children.AddRange(children);
			foreach (Transform child in children)
				child.parentTf = t;
			children.Clear();
			parentTf = null;
			destroyed = true;
			return t;
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentTf != null)
					t = t.parentTf;
				return t;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		// Finds a child by name, or a descendant by a path of names, active or not.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
					if (child.go.name == part)
					{
						next = child;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		/// <summary>
		/// Walks a copy of the children taken when the loop starts, so children added or removed
		/// inside the loop do not change the walk; Unity's enumerator reads the live children by
		/// index as it goes.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 localPosition
		{
			get { return mLocalPosition; }
			set { mLocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return mLocalRotation; }
			set { mLocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return mLocalScale; }
			set { mLocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return mLocalRotation.eulerAngles; }
			set { mLocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return parentTf == null ? mLocalScale : Vector3.Scale(parentTf.lossyScale, mLocalScale); }
		}

		public Vector3 position
		{
			get { return parentTf == null ? mLocalPosition : parentTf.TransformPoint(mLocalPosition); }
			set { mLocalPosition = parentTf == null ? value : parentTf.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTf == null ? mLocalRotation : parentTf.rotation * mLocalRotation; }
			set { mLocalRotation = parentTf == null ? value : Quaternion.Inverse(parentTf.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>
		/// Scales the point along each axis by lossyScale before rotating it. Unity applies the
		/// full chain of local matrices instead, so the results agree only while no ancestor pairs
		/// a rotation with non-uniform scale.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		// Turns about the object's own axes by the given Euler angles in degrees.
		public void Rotate(float xAngle, float yAngle, float zAngle) { mLocalRotation = mLocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero)
				rotation = Quaternion.LookRotation(dir, Vector3.up);
		}
	}

	/// <summary>
	/// Adds nothing to Transform here, while Unity's RectTransform also carries anchors, pivot and
	/// size.
	/// </summary>
	public class RectTransform : Transform { }
}
