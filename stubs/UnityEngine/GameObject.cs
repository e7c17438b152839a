// Stand-in for UnityEngine's GameObject: components, tree, tag, SetActive (OnEnable/OnDisable, Awake on first activation), Find, SendMessage.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> ComponentList = new List<Component>();
		readonly Transform tr;
		bool activeSelfFlag = true;
		internal int sceneHandle;
		string tagName = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			sceneHandle = SceneManager.NewObjectHandle;
			// Every object built here gets a RectTransform as its transform, unlike Unity, where a
			// new GameObject gets a plain Transform and only UI objects carry a RectTransform.
			tr = new RectTransform();
			tr.go = this;
			ComponentList.Add(tr);
			Engine.Register(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return tr; } }

		public GameObject gameObject { get { return this; } }

		public string tag { get { return tagName; } set { tagName = value ?? "Untagged"; } }

		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = tr; t != null; t = t.parent)
					if (!t.go.activeSelfFlag) return false;
				return true;
			}
		}

		internal bool IsAsset { get { return tr.root.go.sceneHandle == SceneManager.AssetHandle; } }

		internal void MoveToScene(int handle) { tr.root.go.sceneHandle = handle; }

		internal void SetActiveSilently(bool value) { activeSelfFlag = value; }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool before = activeInHierarchy;
			activeSelfFlag = value;
			if (before != activeInHierarchy) Engine.RefreshTree(this);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform) || componentType == typeof(RectTransform)) return tr;
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			ComponentList.Add(c);
			if (c is MonoBehaviour mb) Engine.Register(mb);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in ComponentList)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }

		public Component[] GetComponents(Type type)
		{
			var list = new List<Component>();
			foreach (Component c in ComponentList)
				if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			Collect(type, includeInactive, list, true);
			return list.Count > 0 ? list[0] : null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<Component>();
			Collect(typeof(T), includeInactive, list, false);
			return Cast<T>(list.ToArray());
		}

		void Collect(Type type, bool includeInactive, List<Component> list, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in ComponentList)
				if (type.IsInstanceOfType(c) && !c.destroyed) { list.Add(c); if (firstOnly) return; }
			foreach (Transform child in tr.Children)
			{
				child.go.Collect(type, includeInactive, list, firstOnly);
				if (firstOnly && list.Count > 0) return;
			}
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = tr; t != null; t = t.parent)
			{
				if (!t.go.activeInHierarchy) continue;
				Component c = t.go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		static T[] Cast<T>(Component[] found)
		{
			var result = new T[found.Length];
			for (int i = 0; i < found.Length; i++) result[i] = (T)(object)found[i];
			return result;
		}

		// ---- messages ----

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }

		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

		// ---- finding ----

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject g in Engine.LiveObjects())
			{
				if (g.name != first || (name.StartsWith("/") && g.tr.parent != null)) continue;
				if (slash < 0) return g;
				Transform t = g.tr.Find(path.Substring(slash + 1));
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no object carries gives null here whether or not the tag is defined,
			// unlike Unity, which throws an exception when the tag is not defined in the project.
			foreach (GameObject g in Engine.LiveObjects())
				if (g.tagName == tag) return g;
			return null;
		}
	}
}
