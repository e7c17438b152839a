// Stand-in for UnityEngine's PlayerPrefs: one store kept in playerprefs.json under Engine.DataPath (Prime31 P31Prefs and PlayerPrefsX build on it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		static string loadedFrom;

		static Dictionary<string, object> Store
		{
			// Unlike Unity, the store follows Engine.DataPath: if that path changes, the next
			// access reloads from the new file and drops values that were set but not saved.
			get { if (loadedFrom != FilePath) Load(); return store; }
		}

		static string FilePath { get { return Path.Combine(Engine.DataPath, "playerprefs.json"); } }

		/// <summary>Reload the store from Engine.DataPath (Engine.Reset, or when DataPath is pointed elsewhere).</summary>
		internal static void Load()
		{
			store.Clear();
			loadedFrom = FilePath;
			// A missing file gives an empty store. If the file cannot be read, a warning is logged
			// and only the keys parsed before the error are kept.
			if (!File.Exists(FilePath)) return;
			try
			{
				using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath));
				JsonElement root = doc.RootElement;
				if (root.TryGetProperty("int", out JsonElement ints))
					foreach (JsonProperty p in ints.EnumerateObject()) store[p.Name] = p.Value.GetInt32();
				if (root.TryGetProperty("float", out JsonElement floats))
					foreach (JsonProperty p in floats.EnumerateObject()) store[p.Name] = p.Value.GetSingle();
				if (root.TryGetProperty("string", out JsonElement strings))
					foreach (JsonProperty p in strings.EnumerateObject()) store[p.Name] = p.Value.GetString();
			}
			catch (Exception e) { Debug.LogWarning("PlayerPrefs: could not read " + FilePath + ": " + e.Message); }
		}

		public static void Save()
		{
			var ints = new SortedDictionary<string, int>(StringComparer.Ordinal);
			var floats = new SortedDictionary<string, float>(StringComparer.Ordinal);
			var strings = new SortedDictionary<string, string>(StringComparer.Ordinal);
			foreach (var pair in Store)
			{
				if (pair.Value is int i) ints[pair.Key] = i;
				else if (pair.Value is float f) floats[pair.Key] = f;
				else strings[pair.Key] = (string)pair.Value;
			}
			Directory.CreateDirectory(Engine.DataPath);
			var all = new Dictionary<string, object> { { "int", ints }, { "float", floats }, { "string", strings } };
			File.WriteAllText(FilePath, JsonSerializer.Serialize(all, new JsonSerializerOptions { WriteIndented = true }));
		}

		public static void SetInt(string key, int value) { Store[key] = value; }

		public static void SetFloat(string key, float value) { Store[key] = value; }

		public static void SetString(string key, string value) { Store[key] = value ?? ""; }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue) { return Store.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		public static float GetFloat(string key, float defaultValue) { return Store.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue) { return Store.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static bool HasKey(string key) { return Store.ContainsKey(key); }
	}
}
