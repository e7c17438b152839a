// Stand-in for UnityEngine.SceneManagement (Scene, SceneManager, LoadSceneMode) and UnityEngine.AsyncOperation: queued single/additive loads filled by Engine.SceneBuilder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		internal float prog;
		public bool allowSceneActivation = true;

		public bool isDone { get { return done; } }

		public float progress { get { return prog; } }

		internal void Finish()
		{
			done = true;
			prog = 1f;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int handle;

		internal Scene(int handle) { this.handle = handle; }

		SceneManager.SceneData Data { get { return SceneManager.Data(handle); } }

		public string name { get { return Data?.name; } }

		public int buildIndex { get { return Data?.buildIndex ?? -1; } }

		public bool isLoaded { get { return Data != null && Data.loaded; } }

		public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }

		public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }

		public override bool Equals(object other) { return other is Scene s && s.handle == handle; }

		public override int GetHashCode() { return handle; }
	}

	public static class SceneManager
	{
		internal const int AssetHandle = -1, DontDestroyHandle = -2;

		internal sealed class SceneData
		{
			public int handle;
			public string name;
			public int buildIndex;
			public bool loaded;
		}

		sealed class Request
		{
			public bool unload;
			public string name;
			public int buildIndex;
			public LoadSceneMode mode;
			public AsyncOperation op;
		}

		static readonly Dictionary<int, SceneData> all = new Dictionary<int, SceneData>();
		static readonly List<SceneData> loadedScenes = new List<SceneData>();
		static readonly List<Request> queue = new List<Request>();
		static int activeHandle, nextHandle = 1;
		static SceneData loading;

		static SceneManager() { ResetAll(); }

		internal static void ResetAll()
		{
			all.Clear();
			loadedScenes.Clear();
			queue.Clear();
			activeHandle = 0;
			loading = null;
			all[DontDestroyHandle] = new SceneData { handle = DontDestroyHandle, name = "DontDestroyOnLoad", buildIndex = -1, loaded = true };
		}

		internal static SceneData Data(int handle) { return all.TryGetValue(handle, out SceneData d) ? d : null; }

		/// <summary>The scene a new GameObject goes to: the scene being built, else the active scene.</summary>
		internal static int NewObjectHandle { get { return loading?.handle ?? activeHandle; } }

		public static int sceneCount { get { return loadedScenes.Count; } }

		public static Scene GetSceneAt(int index) { return new Scene(loadedScenes[index].handle); }

		public static Scene GetActiveScene() { return new Scene(activeHandle); }

		public static Scene GetSceneByName(string name)
		{
			foreach (SceneData d in loadedScenes)
				if (d.name == name) return new Scene(d.handle);
			return new Scene(0);
		}

		public static bool SetActiveScene(Scene scene)
		{
			SceneData d = Data(scene.handle);
			if (d == null || !d.loaded || d.handle < 0) return false;
			activeHandle = d.handle;
			return true;
		}

		public static Scene CreateScene(string sceneName)
		{
			SceneData d = NewScene(sceneName, -1);
			return new Scene(d.handle);
		}

		public static void MoveGameObjectToScene(GameObject go, Scene scene)
		{
			// A null object, a child object or a scene that is not loaded is skipped without a
			// word here, where Unity reports an error.
			if (go == null || go.transform.parent != null || !scene.isLoaded) return;
			go.sceneHandle = scene.handle;
		}

		// ---- loading ----

		public static void LoadScene(string sceneName) { Enqueue(sceneName, -1, LoadSceneMode.Single, null); }

		public static void LoadScene(string sceneName, LoadSceneMode mode) { Enqueue(sceneName, -1, mode, null); }

		public static void LoadScene(int sceneBuildIndex) { Enqueue(null, sceneBuildIndex, LoadSceneMode.Single, null); }

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Enqueue(null, sceneBuildIndex, mode, null); }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { var op = new AsyncOperation(); Enqueue(sceneName, -1, mode, op); return op; }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { var op = new AsyncOperation(); Enqueue(null, sceneBuildIndex, mode, op); return op; }

		static void Enqueue(string name, int index, LoadSceneMode mode, AsyncOperation op)
		{
			if (name == null)
			{
				if (index < 0 || index >= Engine.BuildScenes.Length)
				{
					Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.");
					return;
				}
				name = Engine.BuildScenes[index];
			}
			else index = Array.IndexOf(Engine.BuildScenes, name);
			// A name that is not in Engine.BuildScenes is still queued, with build index -1, and
			// SceneBuilder is asked to build it. Unity logs an error and loads nothing.
			queue.Add(new Request { name = name, buildIndex = index, mode = mode, op = op });
		}

		/// <summary>Unity's old synchronous unload: the scene and its objects go at once.</summary>
		public static bool UnloadScene(string sceneName) { return Unload(GetSceneByName(sceneName)); }

		public static AsyncOperation UnloadSceneAsync(string sceneName) { return QueueUnload(sceneName); }

		static AsyncOperation QueueUnload(string name)
		{
			if (!GetSceneByName(name).isLoaded && !queue.Exists(r => !r.unload && r.name == name)) return null;
			var op = new AsyncOperation();
			queue.Add(new Request { unload = true, name = name, op = op });
			return op;
		}

		/// <summary>Runs the loads and unloads queued before this frame (called by Engine.Step).</summary>
		internal static void ProcessQueue()
		{
			int count = queue.Count;
			for (int i = 0; i < count && queue.Count > 0; i++)
			{
				Request r = queue[0];
				if (r.op != null && !r.op.allowSceneActivation) { r.op.prog = 0.9f; break; }
				queue.RemoveAt(0);
				if (r.unload) Unload(GetSceneByName(r.name));
				else Load(r);
				r.op?.Finish();
			}
		}

		static SceneData NewScene(string name, int buildIndex)
		{
			var d = new SceneData { handle = nextHandle++, name = name, buildIndex = buildIndex, loaded = true };
			all[d.handle] = d;
			loadedScenes.Add(d);
			return d;
		}

		static void Load(Request r)
		{
			if (r.mode == LoadSceneMode.Single)
			{
				foreach (GameObject g in Engine.Objects.ToArray())
					if (!g.destroyed && g.transform.parent == null && g.sceneHandle != DontDestroyHandle && g.sceneHandle != AssetHandle)
						Engine.DestroyNow(g);
				foreach (SceneData old in loadedScenes.ToArray()) Forget(old);
			}
			SceneData d = NewScene(r.name, r.buildIndex);
			if (r.mode == LoadSceneMode.Single)
			{
				activeHandle = d.handle;
				Time.LevelLoaded();
			}
			SceneData outer = loading;
			loading = d;
			var created = new List<GameObject>();
			List<GameObject> outerCapture = Engine.Capture;
			Engine.Capture = created;
			using (Engine.Suspend())
			{
				try { Engine.SceneBuilder?.Invoke(r.name); }
				catch (Exception e) { Engine.ReportException(e, null, "SceneBuilder(" + r.name + ")"); }
			}
			Engine.Capture = outerCapture;
			Engine.ActivateCaptured(created);
			loading = outer;
			foreach (MonoBehaviour mb in Engine.Behaviours.ToArray())
				if (!mb.destroyed && mb.awoken && !mb.go.IsAsset && mb.go.activeInHierarchy)
					Engine.Call(mb, "OnLevelWasLoaded", r.buildIndex);
		}

		static bool Unload(Scene scene)
		{
			SceneData d = Data(scene.handle);
			if (d == null || !d.loaded || d.handle < 0) return false;
			foreach (GameObject g in Engine.Objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && g.sceneHandle == d.handle) Engine.DestroyNow(g);
			Forget(d);
			// Unity refuses to unload the last loaded scene. This stub lets it go and sets the
			// active scene to handle 0, which has no data, so its name is null and its buildIndex
			// is -1.
			if (activeHandle == d.handle) activeHandle = loadedScenes.Count > 0 ? loadedScenes[0].handle : 0;
			return true;
		}

		static void Forget(SceneData d)
		{
			d.loaded = false;
			loadedScenes.Remove(d);
		}
	}
}
