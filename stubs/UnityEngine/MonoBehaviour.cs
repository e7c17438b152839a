// Stand-in for UnityEngine's MonoBehaviour: lifecycle state, coroutines, Invoke/InvokeRepeating, print.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableSent;
		internal readonly List<Coroutine> Coroutines = new List<Coroutine>();

		public static void print(object message) { Debug.Log(message); }

		// ---- coroutines ----

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result = Engine.CallNamed(this, methodName, value, value != null);
			if (!(result is IEnumerator routine))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Begin(routine, methodName);
		}

		Coroutine Begin(IEnumerator routine, string byName)
		{
			if (routine == null) return null;
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + go.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine, byName);
			Coroutines.Add(co);
			Engine.Running.Add(co);
			co.Step();
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in Coroutines.ToArray())
				if (co.byName == methodName) co.Stop();
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine == null) { Debug.LogError("StopCoroutine: the routine is null"); return; }
			routine.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Coroutines.ToArray()) co.Stop();
		}

		// ---- Invoke ----

		public void Invoke(string methodName, float time) { Engine.Invokes.Add(new Engine.PendingInvoke(this, methodName, Time.time + time, -1f)); }

		/// <summary>
		/// Any repeat rate is queued unchecked here, unlike Unity, which throws when the rate is
		/// zero or too small.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Invokes.Add(new Engine.PendingInvoke(this, methodName, Time.time + time, repeatRate)); }

		public void CancelInvoke(string methodName) { Engine.Invokes.RemoveAll(i => i.target == this && i.method == methodName); }
	}
}
