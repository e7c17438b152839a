// Stand-in for Prime31's P31Prefs: reads and writes the same store as UnityEngine.PlayerPrefs (bool kept as int 1/0, as PlayerPrefsX does).
using UnityEngine;

namespace Prime31
{
	public static class P31Prefs
	{
		public static void setInt(string key, int value) { PlayerPrefs.SetInt(key, value); }

		public static int getInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }

		public static void setBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

		public static bool getBool(string key) { return PlayerPrefs.GetInt(key, 0) == 1; }
	}
}
