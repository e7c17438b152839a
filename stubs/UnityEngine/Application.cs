// Stand-in for UnityEngine's Application: legacy level loading, reachability from Engine.Online, OpenURL/Quit recorded, persistentDataPath, platform.
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

	public enum RuntimePlatform { OSXEditor = 0, Android = 11 }

	public enum LogType { }

	public static class Application
	{
		internal static void ResetAll() { targetFrameRate = -1; }

		public static int targetFrameRate = -1;

		public static NetworkReachability internetReachability
		{
			get { return Engine.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(Engine.DataPath); return Engine.DataPath; }
		}

		/// <summary>
		/// Always Android, whatever the host; Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>
		/// Nothing opens here, unlike Unity; the link is only recorded and printed.
		/// </summary>
		public static void OpenURL(string url)
		{
			Engine.OpenedUrls.Add(url);
			Engine.Output?.Invoke("[OpenURL] " + url);
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
			PlayerPrefs.Save();
			Engine.Output?.Invoke("[Quit]");
		}

		public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }

		public static void LoadLevel(int index) { SceneManager.LoadScene(index); }

		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

		public static void LoadLevelAdditive(int index) { SceneManager.LoadScene(index, LoadSceneMode.Additive); }

		public static void LoadLevelAdditive(string name) { SceneManager.LoadScene(name, LoadSceneMode.Additive); }

		public static AsyncOperation LoadLevelAsync(int index) { return SceneManager.LoadSceneAsync(index); }

		public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }
	}
}
