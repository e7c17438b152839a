// Stand-in engine control (no Unity counterpart): settings, the frame loop, scene building, message dispatch, input feeding.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		// ---- settings ----
		public static string DataPath;
		public static bool Online;
		public static string ServerUrl;
		public static float FrameStep = 1f / 30f;
		public static string[] BuildScenes = new string[0];
		public static Action<string> SceneBuilder;
		public static Func<string, Type, Object> AssetLoader;
		public static string ResourcesPath;
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		public static Action<string> Output = Console.WriteLine;

		// ---- runtime state ----
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> Running = new List<Coroutine>();
		internal static readonly List<PendingInvoke> Invokes = new List<PendingInvoke>();
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		static int suspended;
		internal static List<GameObject> Capture;
		static float fixedAccumulator;
		static bool focusSent;

		internal sealed class PendingInvoke
		{
			public readonly MonoBehaviour target;
			public readonly string method;
			public float time;
			public readonly float repeat;
			public PendingInvoke(MonoBehaviour target, string method, float time, float repeat) { this.target = target; this.method = method; this.time = time; this.repeat = repeat; }
		}

		struct PendingDestroy { public Object obj; public float time; public bool endOfFrame; }

		static Engine() { ReadSettings(); }

		static void ReadSettings()
		{
			DataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
			if (string.IsNullOrEmpty(DataPath)) DataPath = Path.Combine(Directory.GetCurrentDirectory(), "playerdata");
			ServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(ServerUrl)) ServerUrl = null;
			string online = Environment.GetEnvironmentVariable("GAME_ONLINE");
			Online = string.IsNullOrEmpty(online) ? ServerUrl != null : online == "1";
			if (ResourcesPath == null) ResourcesPath = FindResources();
		}

		static string FindResources()
		{
			string beside = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (Directory.Exists(beside)) return beside;
			for (string dir = Directory.GetCurrentDirectory(); dir != null; dir = Path.GetDirectoryName(dir))
			{
				string candidate = Path.Combine(dir, "src", "Resources");
				if (Directory.Exists(candidate)) return candidate;
			}
			return beside;
		}

		/// <summary>Destroy all objects, forget scenes/coroutines/invokes/input/time, re-read settings, reload PlayerPrefs.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Objects)
			{
				g.destroyed = true;
				foreach (Component c in g.ComponentList) c.destroyed = true;
			}
			Objects.Clear();
			Behaviours.Clear();
			Running.Clear();
			Invokes.Clear();
			destroys.Clear();
			suspended = 0;
			Capture = null;
			fixedAccumulator = 0f;
			focusSent = false;
			OpenedUrls.Clear();
			QuitRequested = false;
			SceneManager.ResetAll();
			Time.ResetAll();
			Input.ResetAll();
			Application.ResetAll();
			ReadSettings();
			PlayerPrefs.Load();
		}

		// ---- frame loop ----

		/// <summary>One frame.</summary>
		public static void Step()
		{
			// Each frame adds exactly FrameStep of simulated time, so deltaTime never varies;
			// Unity measures the real time between frames.
			Time.Advance(FrameStep);
			Input.BeginFrame();
			SceneManager.ProcessQueue();

			foreach (MonoBehaviour mb in Behaviours.ToArray())
				if (!mb.started && mb.awoken && Usable(mb) && !PendingDestroyed(mb))
				{
					mb.started = true;
					Call(mb, "Start");
				}
			if (!focusSent && SceneManager.sceneCount > 0)
			{
				// the app has focus once its first scene runs, as Unity reports at startup
				focusSent = true;
				foreach (MonoBehaviour mb in Behaviours.ToArray())
					if (!mb.destroyed && mb.awoken && !mb.go.IsAsset && mb.go.activeInHierarchy) Call(mb, "OnApplicationFocus", true);
			}

			float frameDelta = Time.deltaTime;
			fixedAccumulator += frameDelta;
			// Catch-up FixedUpdate calls are not capped here; Unity stops counting elapsed time
			// past Time.maximumDeltaTime.
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime; // as in Unity, FixedUpdate reads the fixed step
				Broadcast("FixedUpdate");
			}
			Time.deltaTime = frameDelta;
			Broadcast("Update");

			foreach (Coroutine co in Running.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.Stop(); continue; }
				if (co.Ready()) co.Step();
			}

			foreach (PendingInvoke inv in Invokes.ToArray())
			{
				if (inv.time > Time.time || !Invokes.Contains(inv)) continue;
				if (inv.target.destroyed) { Invokes.Remove(inv); continue; }
				if (inv.repeat < 0f) Invokes.Remove(inv);
				else inv.time += Math.Max(inv.repeat, 0.0001f);
				CallNamed(inv.target, inv.method, null, false);
			}

			Broadcast("LateUpdate");

			foreach (Coroutine co in Running.ToArray())
				if (!co.done && co.WaitsForEndOfFrame && !co.owner.destroyed && co.owner.go.activeInHierarchy) co.Step();

			foreach (PendingDestroy d in destroys.ToArray())
				if (d.endOfFrame || d.time <= Time.time)
				{
					destroys.Remove(d);
					DestroyNow(d.obj);
				}

			Running.RemoveAll(c => c.done);
			Behaviours.RemoveAll(b => b.destroyed);
			Objects.RemoveAll(g => g.destroyed);
		}

		/// <summary>Frames until that much unscaled simulated time has passed.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameStep - 1e-4));
			for (int i = 0; i < frames; i++) Step();
		}

		static bool Usable(MonoBehaviour mb) { return !mb.destroyed && mb.enabledSelf && !mb.go.IsAsset && mb.go.activeInHierarchy; }

		static bool PendingDestroyed(Component c)
		{
			foreach (PendingDestroy d in destroys)
				if (d.endOfFrame && (d.obj == (Object)c || d.obj == (Object)c.go)) return true;
			return false;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Behaviours.ToArray())
				if (mb.started && Usable(mb)) Call(mb, message);
		}

		// ---- input feeding ----

		/// <summary>GetKeyDown+GetKey next frame, GetKeyUp the frame after.</summary>
		public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }

		/// <summary>touchCount 1 (phase Began) + mouse button 0 down next frame, released the frame after.</summary>
		public static void Touch(Vector2 position) { Input.pendingTouches.Add(position); }

		/// <summary>Input.acceleration.x (stays until changed).</summary>
		public static void Tilt(float x) { Input.tiltX = x; }

		/// <summary>OnTrigger&lt;phase&gt;(Collider) on a's components with b's collider and on b's with a's.</summary>
		public static void Trigger(GameObject a, GameObject b, string phase)
		{
			Collider ca = ColliderOf(a), cb = ColliderOf(b);
			SendContact(a, "OnTrigger" + phase, cb);
			SendContact(b, "OnTrigger" + phase, ca);
		}

		/// <summary>OnCollisionEnter(Collision) on both.</summary>
		public static void Collide(GameObject a, GameObject b)
		{
			// Both objects receive the message without any Rigidbody or collider check; in Unity a
			// collision needs colliders on both and a Rigidbody on at least one.
			SendContact(a, "OnCollisionEnter", new Collision(b));
			SendContact(b, "OnCollisionEnter", new Collision(a));
		}

		static Collider ColliderOf(GameObject g)
		{
			Collider c = g.GetComponent<Collider>();
			// An object with no collider is given a BoxCollider so the trigger message has an
			// argument; Unity sends trigger messages only between objects that already have
			// colliders.
			return c != null ? c : g.AddComponent<BoxCollider>();
		}

		static void SendContact(GameObject g, string message, object arg)
		{
			if (!Object.IsAlive(g) || !g.activeInHierarchy || g.IsAsset) return;
			foreach (Component c in g.ComponentList.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken) Call(mb, message, arg);
		}

		/// <summary>An inert GameObject outside every scene (a prefab).</summary>
		public static GameObject NewAsset(string name)
		{
			var g = new GameObject(name);
			g.sceneHandle = SceneManager.AssetHandle;
			return g;
		}

		// ---- object registry and lifecycle ----

		internal static void Register(GameObject g)
		{
			Objects.Add(g);
			Capture?.Add(g);
		}

		internal static void Register(MonoBehaviour mb)
		{
			Behaviours.Add(mb);
			Refresh(mb);
		}

		sealed class Resume : IDisposable { public void Dispose() { suspended--; } }

		/// <summary>While suspended, AddComponent/SetActive send no Awake/OnEnable/OnDisable.</summary>
		internal static IDisposable Suspend() { suspended++; return new Resume(); }

		/// <summary>Bring one behaviour in line with its state: Awake on first activation, OnEnable/OnDisable on change.</summary>
		internal static void Refresh(MonoBehaviour mb)
		{
			if (suspended > 0 || mb.destroyed || mb.go.IsAsset) return;
			if (mb.go.activeInHierarchy && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
				if (mb.destroyed) return;
			}
			bool want = mb.awoken && mb.enabledSelf && mb.go.activeInHierarchy;
			if (want && !mb.enableSent) { mb.enableSent = true; Call(mb, "OnEnable"); }
			else if (!want && mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable"); }
			if (!mb.go.activeInHierarchy) mb.StopAllCoroutines();
		}

		internal static void RefreshTree(GameObject g)
		{
			if (suspended > 0 || g.destroyed) return;
			foreach (Component c in g.ComponentList.ToArray())
				if (c is MonoBehaviour mb) Refresh(mb);
			foreach (Transform child in g.transform.Children.ToArray()) RefreshTree(child.go);
		}

		internal static void ActivateCaptured(List<GameObject> created)
		{
			foreach (GameObject g in created)
				if (!g.destroyed)
					foreach (Component c in g.ComponentList.ToArray())
						if (c is MonoBehaviour mb) Refresh(mb);
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject g in Objects.ToArray())
				if (!g.destroyed && !g.IsAsset && g.activeInHierarchy) yield return g;
		}

		internal static IEnumerable<Object> FindLive(Type type)
		{
			foreach (GameObject g in LiveObjects())
			{
				if (type.IsInstanceOfType(g)) { yield return g; continue; }
				foreach (Component c in g.ComponentList.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static void QueueDestroy(Object obj, float time, bool endOfFrame)
		{
			destroys.Add(new PendingDestroy { obj = obj, time = time, endOfFrame = endOfFrame });
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj)) return;
			if (obj is GameObject g)
			{
				var all = new List<GameObject>();
				CollectTree(g, all);
				foreach (GameObject x in all)
					foreach (Component c in x.ComponentList.ToArray())
						if (c is MonoBehaviour mb && mb.enableSent && !mb.destroyed) { mb.enableSent = false; Call(mb, "OnDisable"); }
				foreach (GameObject x in all)
					foreach (Component c in x.ComponentList.ToArray())
						if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
				g.transform.Detach();
				foreach (GameObject x in all)
				{
					x.destroyed = true;
					foreach (Component c in x.ComponentList) Forget(c);
				}
			}
			else if (obj is Component comp)
			{
				if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
				if (comp is MonoBehaviour mb)
				{
					if (mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable"); }
					if (mb.awoken) Call(mb, "OnDestroy");
				}
				Forget(comp);
				comp.go?.ComponentList.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void CollectTree(GameObject g, List<GameObject> all)
		{
			all.Add(g);
			foreach (Transform t in g.transform.Children) CollectTree(t.go, all);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				Invokes.RemoveAll(i => i.target == mb);
			}
		}

		// ---- messages by reflection ----

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			if (methodCache.TryGetValue(key, out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		static MethodInfo Pick(Type type, string name, int argCount)
		{
			MethodInfo noArgs = null;
			foreach (MethodInfo m in Methods(type, name))
			{
				int n = m.GetParameters().Length;
				if (n == argCount) return m;
				if (n == 0 && noArgs == null) noArgs = m;
			}
			return noArgs;
		}

		/// <summary>Send an engine message (Awake, Update, OnTriggerEnter...) if the script has it; an IEnumerator result runs as a coroutine.</summary>
		internal static bool Call(MonoBehaviour mb, string message, params object[] args)
		{
			MethodInfo m = Pick(mb.GetType(), message, args.Length);
			if (m == null) return false;
			Invoke(mb, m, args);
			return true;
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args, bool runRoutine = true)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] actual = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				actual[i] = i < args.Length ? args[i] : (ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null);
			object result;
			try { result = m.Invoke(mb, actual); }
			catch (TargetInvocationException e) { ReportException(e.InnerException, mb, m.Name); return null; }
			catch (ArgumentException e) { ReportException(e, mb, m.Name); return null; }
			if (runRoutine && result is IEnumerator routine) mb.StartCoroutine(routine);
			return result;
		}

		/// <summary>Call a method by name (Invoke, StartCoroutine(string)); returns what it returns, without starting a coroutine.</summary>
		internal static object CallNamed(MonoBehaviour mb, string method, object value, bool hasValue)
		{
			MethodInfo m = Pick(mb.GetType(), method, hasValue ? 1 : 0);
			if (m == null)
			{
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
				return null;
			}
			return Invoke(mb, m, hasValue ? new[] { value } : new object[0], false);
		}

		internal static void SendMessage(GameObject g, string method, object value, bool hasValue)
		{
			bool received = false;
			if (Object.IsAlive(g) && g.activeInHierarchy)
				foreach (Component c in g.ComponentList.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					MethodInfo m = Pick(mb.GetType(), method, 1);
					if (m == null) continue;
					received = true;
					Invoke(mb, m, hasValue ? new[] { value } : new object[0]);
				}
			if (!received) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		internal static void ReportException(Exception e, MonoBehaviour mb, string method)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string text = e.GetType().Name + ": " + e.Message;
			Output?.Invoke(text + "\n" + (mb != null ? mb.GetType().Name : "?") + "." + method + " ()" + FirstFrame(e));
		}

		static string FirstFrame(Exception e)
		{
			string st = e.StackTrace;
			if (string.IsNullOrEmpty(st)) return "";
			string first = st.Split('\n')[0].Trim();
			return " [" + first + "]";
		}
	}
}
