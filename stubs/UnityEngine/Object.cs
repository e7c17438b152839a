// Stand-in for UnityEngine.Object: names, instance ids, Unity's "destroyed == null", Destroy, Instantiate, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int instanceId = ++nextId;
		string objName;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		/// <summary>
		/// The type part is the short type name, such as "Cube (GameObject)", unlike Unity, which
		/// prints the namespace-qualified name, such as "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return (name ?? "") + " (" + GetType().Name + ")"; }

		internal static bool IsAlive(Object o) { return (object)o != null && !o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = !IsAlive(x), yNull = !IsAlive(y);
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object o) { return IsAlive(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !IsAlive(this); }

		public override int GetHashCode() { return instanceId; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj)) return;
			Engine.QueueDestroy(obj, Time.time + t, t <= 0f);
		}

		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (!IsAlive(go)) return;
			go.transform.root.gameObject.MoveToScene(SceneManagement.SceneManager.DontDestroyHandle);
		}

		// ---- Instantiate ----

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, position, rotation); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				// An object without a GameObject is copied by MemberwiseClone, so every field is
				// copied, non-serialized ones included, and reference fields still point at the
				// same objects as the original. Unity instead builds the copy from the object's
				// serialized data.
				Object plain = (Object)original.MemberwiseClone();
				plain.ResetIdentity();
				plain.name = original.name + "(Clone)";
				return plain;
			}
			var map = new Dictionary<Object, Object>();
			GameObject copy;
			using (Engine.Suspend())
			{
				copy = CopyTree(srcGo, map);
				foreach (var pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				copy.name = srcGo.name + "(Clone)";
				copy.MoveToScene(SceneManagement.SceneManager.NewObjectHandle);
				Transform t = copy.transform;
				if (position.HasValue) t.position = position.Value;
				if (rotation.HasValue) t.rotation = rotation.Value;
			}
			Engine.RefreshTree(copy);
			return original is GameObject ? copy : map[original];
		}

		void ResetIdentity()
		{
			typeof(Object).GetField("instanceId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, ++nextId);
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			go.SetActiveSilently(src.activeSelf);
			Transform st = src.transform, dt = go.transform;
			map[st] = dt;
			dt.CopyLocalFrom(st);
			foreach (Component c in src.ComponentList)
			{
				if (c is Transform) continue;
				Component nc = go.AddComponent(c.GetType());
				map[c] = nc;
			}
			for (int i = 0; i < st.childCount; i++)
			{
				GameObject child = CopyTree(st.GetChild(i).gameObject, map);
				child.transform.SetParent(dt, false);
			}
			return go;
		}

		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				CopyDeclared(t, src, dst, map);
			if (src is Behaviour b) ((Behaviour)dst).enabledSelf = b.enabledSelf;
		}

		// engine stand-ins copy all their state; scripts copy what Unity serializes (public or [SerializeField], not [NonSerialized])
		static void CopyDeclared(Type t, object src, object dst, Dictionary<Object, Object> map)
		{
			bool engineType = t.Assembly == typeof(Object).Assembly;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsLiteral) continue;
				if (!engineType && !Serialized(f)) continue;
				f.SetValue(dst, Remap(f.GetValue(src), map, engineType ? 0 : 1));
			}
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized) return false;
			Type ft = f.FieldType;
			if (typeof(Delegate).IsAssignableFrom(ft) || ft.IsInterface || ft.IsPointer) return false;
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() != typeof(List<>)) return false;
			if (f.IsPublic) return true;
			foreach (object a in f.GetCustomAttributes(true))
				if (a.GetType().Name == "SerializeField") return true;
			return false;
		}

		static object Remap(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : v;
			if (depth == 0 || depth > 8) return v;
			if (v is Array arr)
			{
				var na = (Array)arr.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map, depth + 1), i);
				return na;
			}
			Type vt = v.GetType();
			if (v is IList list && vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(vt);
				foreach (object e in list) nl.Add(Remap(e, map, depth + 1));
				return nl;
			}
			if (vt.IsSerializable && !vt.IsValueType && vt.Assembly != typeof(Object).Assembly && vt.GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = Activator.CreateInstance(vt);
				for (Type t = vt; t != null && t != typeof(object); t = t.BaseType) CopyNested(t, v, copy, map, depth + 1);
				return copy;
			}
			return v;
		}

		static void CopyNested(Type t, object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsInitOnly && !f.IsLiteral && Serialized(f)) f.SetValue(dst, Remap(f.GetValue(src), map, depth));
		}

		// ---- Find ----

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindLive(type)) return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (Object o in Engine.FindLive(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}

		public static Object[] FindObjectsOfType(Type type) { return new List<Object>(Engine.FindLive(type)).ToArray(); }
	}
}
