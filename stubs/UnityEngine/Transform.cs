// Stand-in for UnityEngine's Transform: parent/children tree and local/world position, rotation and scale (real math).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = new Vector3(1f, 1f, 1f);
		Transform parentT;
		internal readonly List<Transform> Children = new List<Transform>();

		internal Transform() { }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }

		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }

		public int childCount { get { return Children.Count; } }

		public Transform GetChild(int index) { return Children[index]; }

		public IEnumerator GetEnumerator() { return new List<Transform>(Children).GetEnumerator(); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			for (Transform t = p; t != null; t = t.parentT)
				if (t == this) return;
			Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
			bool before = go.activeInHierarchy;
			int handle = root.go.sceneHandle;
			if (parentT != null) parentT.Children.Remove(this);
			parentT = p;
			if (p != null) p.Children.Add(this);
			else go.sceneHandle = handle;
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = p != null ? p.lossyScale : new Vector3(1f, 1f, 1f);
				localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (before != go.activeInHierarchy) Engine.RefreshTree(go);
		}

		internal void Detach() { if (parentT != null) parentT.Children.Remove(this); parentT = null; }

		internal void CopyLocalFrom(Transform t) { localPos = t.localPos; localRot = t.localRot; localScl = t.localScl; }

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.Children)
					if (c.go.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public Transform FindChild(string n) { return Find(n); }

		// ---- local values ----

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		public Quaternion localRotation { get { return localRot; } set { localRot = Norm(value); } }

		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 localEulerAngles { get { return ToEuler(localRot); } set { localRot = Quaternion.Euler(value.x, value.y, value.z); } }

		// ---- world values ----

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : Mul(parentT.rotation, localRot); }
			set { localRot = Norm(parentT == null ? value : Mul(Inv(parentT.rotation), value)); }
		}

		public Vector3 eulerAngles { get { return ToEuler(rotation); } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

		/// <summary>
		/// This multiplies scales axis by axis and ignores any rotation between levels. For a
		/// rotated child of a non-uniformly scaled parent it can differ from Unity's value, and
		/// SetParent's kept scale inherits that.
		/// </summary>
		public Vector3 lossyScale
		{
			get
			{
				if (parentT == null) return localScl;
				Vector3 p = parentT.lossyScale;
				return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
			}
		}

		public Vector3 forward { get { return Rot(rotation, new Vector3(0f, 0f, 1f)); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = Rot(localRot, new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z));
			v = new Vector3(v.x + localPos.x, v.y + localPos.y, v.z + localPos.z);
			return parentT == null ? v : parentT.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			Vector3 v = Rot(Inv(localRot), new Vector3(p.x - localPos.x, p.y - localPos.y, p.z - localPos.z));
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 p = position;
			Vector3 d = new Vector3(worldPosition.x - p.x, worldPosition.y - p.y, worldPosition.z - p.z);
			if (d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f) return;
			rotation = Quaternion.LookRotation(d);
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		static Quaternion Mul(Quaternion a, Quaternion b) { return a * b; }

		static Quaternion Inv(Quaternion q) { return Quaternion.Inverse(q); }

		static Quaternion Norm(Quaternion q)
		{
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return m < 1e-8f ? Quaternion.identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		static Vector3 Rot(Quaternion q, Vector3 v) { return q * v; }

		static Vector3 ToEuler(Quaternion q) { return q.eulerAngles; }
	}
}
