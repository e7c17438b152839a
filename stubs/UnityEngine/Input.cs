// Stand-in for UnityEngine's Input: keys, touches, mouse button 0 and acceleration, all fed through Engine (PressKey, Touch, Tilt).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27, A = 97, F = 102, H = 104, M = 109, O = 111, P = 112, S = 115, W = 119, LeftShift = 304, Mouse0 = 323
	}

	public static class Input
	{
		internal static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
		internal static readonly List<Vector2> pendingTouches = new List<Vector2>();
		internal static float tiltX;
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Vector2 mouse;

		internal static void ResetAll()
		{
			pendingKeys.Clear(); pendingTouches.Clear();
			down.Clear(); held.Clear(); up.Clear();
			touchCount = 0;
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
				touchCount = 1;
				down.Add(KeyCode.Mouse0); held.Add(KeyCode.Mouse0); up.Remove(KeyCode.Mouse0);
				pendingTouches.RemoveAt(0);
			}
			else touchCount = 0;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		public static Vector3 mousePosition { get { return new Vector3(mouse.x, mouse.y, 0f); } }

		public static int touchCount { get; private set; }

		/// <summary>
		/// Only x moves, through tiltX; y is fixed at 0 and z at -1, whereas Unity reports the
		/// device's measured acceleration on all three axes.
		/// </summary>
		public static Vector3 acceleration { get { return new Vector3(tiltX, 0f, -1f); } }

		/// <summary>
		/// Every axis name gives 0 here, including names that are not set up, unlike Unity, which
		/// returns the axis value and throws an ArgumentException for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }
	}
}
