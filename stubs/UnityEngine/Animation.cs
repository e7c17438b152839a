// Stand-in for UnityEngine's animation types: Animator, RuntimeAnimatorController, legacy Animation and AnimationState. Nothing moves; they keep the state played and the parameters set.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController() { name = ""; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		/// <summary>Stand-in only: the state given to the last Play.</summary>
		public string lastPlayed { get; private set; }
		/// <summary>Stand-in only: the last trigger set.</summary>
		public string lastTrigger { get; private set; }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime) { lastPlayed = stateName; }
		public void StopPlayback() { }
		public void SetTrigger(string name) { parameters[name] = true; lastTrigger = name; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
	}

	public class AnimationState
	{
		public float speed { get; set; } = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The state of the named clip (made on first use: the clips live in art that is not here).</summary>
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}
	}
}
