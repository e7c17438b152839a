// Stand-in for UnityEngine's Component and Behaviour: a part of a GameObject; Behaviour adds enabled (OnEnable/OnDisable).
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go?.transform; } }

		public override string name { get { return go?.name; } set { if (go != null) go.name = value; } }

		public string tag { get { return go.tag; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		public T[] GetComponents<T>() { return go.GetComponents<T>(); }

		/// <summary>
		/// Only the overload with includeInactive exists; Unity also offers one without parameters.
		/// </summary>
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledSelf = true;

		public bool enabled
		{
			get { return enabledSelf; }
			set
			{
				if (enabledSelf == value) return;
				enabledSelf = value;
				if (this is MonoBehaviour mb) Engine.Refresh(mb);
			}
		}

		public bool isActiveAndEnabled { get { return enabledSelf && go != null && go.activeInHierarchy; } }
	}
}
