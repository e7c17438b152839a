// Stand-in for UnityEngine's Application: legacy level loading, reachability from Engine.Online, OpenURL/Quit recorded, persistentDataPath, platform.
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static void ResetAll() { logMessageReceived = null; targetFrameRate = -1; }

		internal static void RaiseLog(string condition, LogType type) { logMessageReceived?.Invoke(condition, "", type); }

		public static int targetFrameRate = -1;

		public static NetworkReachability internetReachability
		{
			get { return Engine.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(Engine.DataPath); return Engine.DataPath; }
		}

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static bool isEditor { get { return false; } }

		public static bool isMobilePlatform { get { return true; } }

		public static string version { get { return "1.0"; } }

		public static string identifier { get { return "com.example.parking"; } }

		public static string bundleIdentifier { get { return identifier; } }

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

		public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }

		public static void LoadLevel(int index) { SceneManager.LoadScene(index); }

		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

		public static void LoadLevelAdditive(int index) { SceneManager.LoadScene(index, LoadSceneMode.Additive); }

		public static void LoadLevelAdditive(string name) { SceneManager.LoadScene(name, LoadSceneMode.Additive); }

		public static AsyncOperation LoadLevelAsync(int index) { return SceneManager.LoadSceneAsync(index); }

		public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }
	}
}
