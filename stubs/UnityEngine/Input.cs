// Stand-in for UnityEngine's Input: keys, touches, mouse button 0 and acceleration, all fed through Engine (PressKey, Touch, Tilt).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift = 304, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
		internal static readonly List<Vector2> pendingTouches = new List<Vector2>();
		internal static float tiltX;
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Touch[] current = new Touch[0];
		static Vector2 mouse;

		internal static void ResetAll()
		{
			pendingKeys.Clear(); pendingTouches.Clear();
			down.Clear(); held.Clear(); up.Clear();
			current = new Touch[0];
			mouse = new Vector2(0f, 0f);
			tiltX = 0f;
		}

		/// <summary>Keys and touches fed last frame go down now; those down last frame come up now.</summary>
		internal static void BeginFrame()
		{
			up.Clear();
			foreach (KeyCode k in held) up.Add(k);
			held.Clear();
			down.Clear();
			foreach (KeyCode k in pendingKeys) { down.Add(k); held.Add(k); up.Remove(k); }
			pendingKeys.Clear();
			if (pendingTouches.Count > 0)
			{
				mouse = pendingTouches[0];
				current = new[] { new Touch { fingerId = 0, position = mouse, phase = TouchPhase.Began, tapCount = 1 } };
				down.Add(KeyCode.Mouse0); held.Add(KeyCode.Mouse0); up.Remove(KeyCode.Mouse0);
				pendingTouches.RemoveAt(0);
			}
			else current = new Touch[0];
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		public static Vector3 mousePosition { get { return new Vector3(mouse.x, mouse.y, 0f); } }

		public static int touchCount { get { return current.Length; } }

		public static Touch GetTouch(int index) { return current[index]; }

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }

		public static Vector3 acceleration { get { return new Vector3(tiltX, 0f, -1f); } }

		public static float GetAxis(string axisName) { return 0f; }
	}
}
