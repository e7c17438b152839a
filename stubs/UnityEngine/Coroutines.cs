// Stand-in for UnityEngine's coroutine types: Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	/// <summary>A running coroutine: a stack of nested IEnumerators and what the top one waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string byName;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitFor;
		int waitFrame;
		float resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string byName)
		{
			this.owner = owner;
			this.byName = byName;
			stack.Push(routine);
		}

		internal void Stop()
		{
			if (done) return;
			done = true;
			stack.Clear();
			owner.Coroutines.Remove(this);
		}

		internal bool WaitsForEndOfFrame { get { return waitFor is WaitForEndOfFrame; } }

		/// <summary>True when the coroutine may go on in the regular phase of this frame.</summary>
		internal bool Ready()
		{
			if (done || waitFor is WaitForEndOfFrame) return false;
			if (Time.frameCount <= waitFrame) return false;
			if (waitFor is WaitForSeconds) return Time.time >= resumeTime;
			if (waitFor is Coroutine c) return c.done;
			if (waitFor is AsyncOperation op) return op.isDone;
			return true;
		}

		internal void Step()
		{
			waitFor = null;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Engine.ReportException(e, owner, byName ?? "coroutine");
					Stop();
					return;
				}
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested && !(current is YieldInstruction))
				{
					stack.Push(nested);
					continue;
				}
				waitFor = current;
				waitFrame = current is WaitForEndOfFrame ? -1 : Time.frameCount;
				if (current is WaitForSeconds w) resumeTime = Time.time + w.seconds;
				return;
			}
		}
	}
}
