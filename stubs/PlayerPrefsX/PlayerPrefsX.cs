// Stand-in for the community PlayerPrefsX (ArrayPrefs2) helper: arrays and vectors kept as JSON text in UnityEngine.PlayerPrefs, bools as int 1/0, so every prefs API sees one store.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
		return true;
	}

	public static bool GetBool(string name)
	{
		return PlayerPrefs.GetInt(name, 0) == 1;
	}

	public static bool GetBool(string name, bool defaultValue)
	{
		return PlayerPrefs.HasKey(name) ? GetBool(name) : defaultValue;
	}

	public static bool SetVector2(string key, Vector2 vector)
	{
		return Set(key, new float[] { vector.x, vector.y });
	}

	public static Vector2 GetVector2(string key, Vector2 defaultValue)
	{
		float[] a = Get<float[]>(key);
		return a != null && a.Length == 2 ? new Vector2(a[0], a[1]) : defaultValue;
	}

	public static bool SetIntArray(string key, int[] intArray) { return Set(key, intArray); }

	public static int[] GetIntArray(string key) { return Get<int[]>(key) ?? new int[0]; }

	public static bool SetBoolArray(string key, bool[] boolArray) { return Set(key, boolArray); }

	public static bool[] GetBoolArray(string key) { return Get<bool[]>(key) ?? new bool[0]; }

	public static bool SetStringArray(string key, string[] stringArray) { return Set(key, stringArray); }

	public static string[] GetStringArray(string key) { return Get<string[]>(key) ?? new string[0]; }

	/// <summary>A missing key gives an array of defaultSize copies of defaultValue.</summary>
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		string[] a = Get<string[]>(key);
		if (a != null)
			return a;
		a = new string[defaultSize];
		for (int i = 0; i < defaultSize; i++)
			a[i] = defaultValue;
		return a;
	}

	static bool Set<T>(string key, T value)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(value));
		return true;
	}

	static T Get<T>(string key) where T : class
	{
		if (!PlayerPrefs.HasKey(key))
			return null;
		// Text that is not JSON of the asked type, such as an array saved in the helper's own
		// packed encoding, throws JsonException and reads as missing, so callers get the empty or
		// default array.
		try { return JsonSerializer.Deserialize<T>(PlayerPrefs.GetString(key)); }
		catch (JsonException) { return null; }
	}
}
