// The player plays the Unity player's part: it holds the scene table (which scripts each scene holds,
// read from scenes.json), builds a scene's objects when the engine loads it, filling the inspector
// references with blank placeholders as the scene file would, hands out the car prefabs, boots "Intro"
// and turns typed commands into taps, keys, touches and physics contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Player
{
	/// <summary>Frames run after every command that acts (tap, key, touch, tilt, trigger, collide, alert).</summary>
	public int FramesPerCommand = 10;
	/// <summary>Set by `quit`, by the end of input (Program) or when the game called Application.Quit.</summary>
	public bool Quit;
	/// <summary>Print each output line to the console as it comes (Program sets it).</summary>
	public bool Echo;

	readonly JsonObject data;
	readonly Assembly[] assemblies = { typeof(Intro).Assembly, typeof(Object).Assembly };
	readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true, Converters = { new JsonStringEnumConverter() } };
	readonly StringBuilder output = new StringBuilder();
	readonly List<Component> made = new List<Component>();	// scripts the table made, to find inactive ones for `tap`
	readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
	bool buildingPrefab;

	public Player(string dataPath = null)
	{
		// Engine.Reset re-reads the settings from the environment, so the data folder goes there.
		if (dataPath != null) { Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath); Engine.DataPath = dataPath; }
		data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scenes.json")),
			documentOptions: new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }).AsObject();
	}

	/// <summary>Resets the engine, installs the scene table and the prefab loader, loads build index 0 ("Intro"),
	/// runs one second and returns what the game printed.</summary>
	public string Boot()
	{
		output.Clear();
		Engine.Reset();
		ResetStatics();
		Engine.Output = Say;
		Engine.BuildScenes = data["build"].AsArray().Select(n => (string)n).ToArray();
		Engine.SceneBuilder = BuildScene;
		Engine.AssetLoader = LoadAsset;
		made.Clear();
		prefabs.Clear();
		Quit = false;
		SceneManager.LoadScene(Engine.BuildScenes[0]);
		Engine.Run(1f);
		return output.ToString();
	}

	void Say(string line)
	{
		output.AppendLine(line);
		if (Echo) Console.WriteLine(line);
	}

	/// <summary>A new run of the game starts with the static fields of the scripts and the outside
	/// stand-ins as the program first had them (the engine's own are reset by Engine.Reset).</summary>
	static void ResetStatics()
	{
		if (initialStatics == null)
		{
			initialStatics = new Dictionary<FieldInfo, object>();
			var types = typeof(Intro).Assembly.GetTypes().Concat(typeof(Engine).Assembly.GetTypes()
				.Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")));
			foreach (var t in types.Where(t => !t.ContainsGenericParameters))
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral)
						initialStatics[f] = Copy(f.GetValue(null));
			}
		}
		foreach (var kv in initialStatics)
		{
			// A read-only list or dictionary (a stand-in's record) gets its first content back in place.
			if (!kv.Key.IsInitOnly) kv.Key.SetValue(null, Copy(kv.Value));
			else if (kv.Key.GetValue(null) is IList l && !(l is Array)) { l.Clear(); foreach (var x in (IList)kv.Value) l.Add(x); }
			else if (kv.Key.GetValue(null) is IDictionary d) { d.Clear(); foreach (DictionaryEntry x in (IDictionary)kv.Value) d[x.Key] = x.Value; }
		}
	}

	static Dictionary<FieldInfo, object> initialStatics;

	/// <summary>A copy of a starting value that the game may change in place (arrays, lists, dictionaries).</summary>
	static object Copy(object v)
	{
		if (v is Array a) return a.Clone();
		if (v != null && v.GetType().IsGenericType && v is IEnumerable && !(v is string))
			return Activator.CreateInstance(v.GetType(), v);
		return v;
	}

	// ---- commands ----

	/// <summary>Runs one command line and returns everything printed meanwhile.</summary>
	public string Exec(string line)
	{
		output.Clear();
		line = line.Trim();
		if (line.IndexOf(" #", StringComparison.Ordinal) is int c && c >= 0) line = line.Substring(0, c).TrimEnd();	// a comment after the command
		if (line.Length == 0 || line.StartsWith("#")) return "";
		string[] w = line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
		string a1 = w.Length > 1 ? w[1] : null, a2 = w.Length > 2 ? w[2] : null;
		bool act = true;
		try
		{
			switch (w[0])
			{
				case "tap": Tap(a1, a2); break;
				case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a1, true)); break;
				case "touch": Engine.Touch(a2 != null ? new Vector2(Num(a1), Num(a2)) : Vector2.zero); break;
				case "tilt": Engine.Tilt(Num(a1)); break;
				case "wait": Engine.Run(Num(a1)); act = false; break;
				case "trigger": Trigger(a1, a2.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries)); break;
				case "collide": Contact(a1, o => Engine.Collide(Car(), o)); break;
				case "alert": Prime31.EtceteraAndroid.NextAlertButton = a1; break;
				case "show": Show(); act = false; break;
				case "prefs": Prefs(a1); act = false; break;
				case "quit": Quit = true; act = false; break;
				default: Say("error: unknown command '" + w[0] + "'"); act = false; break;
			}
		}
		catch (Exception e)
		{
			Say("error: " + w[0] + ": " + (e.InnerException ?? e).Message);
		}
		for (int i = 0; act && i < FramesPerCommand; i++) Engine.Step();
		if (Engine.QuitRequested) Quit = true;
		return output.ToString();
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>`tap [Object/]Script.Method [arg]`: the first live instance of the script, or the one on the object so named.</summary>
	void Tap(string target, string arg)
	{
		int slash = target.IndexOf('/'), dot = target.LastIndexOf('.');
		string holder = slash > 0 ? target.Substring(0, slash) : null;
		Type type = FindType(target.Substring(slash + 1, dot - slash - 1));
		string method = target.Substring(dot + 1);
		if (type == null) { Say("error: no script " + target.Substring(slash + 1, dot - slash - 1)); return; }
		Object[] live = Object.FindObjectsOfType(type).Where(o => holder == null || ((Component)o).name == holder).ToArray();
		Component c = (live.FirstOrDefault(o => o is Behaviour b ? b.isActiveAndEnabled : ((Component)o).gameObject.activeInHierarchy)
			?? live.FirstOrDefault() ?? made.FirstOrDefault(m => m != null && type.IsInstanceOfType(m) && (holder == null || m.name == holder))) as Component;
		if (c == null) { Say("error: no " + type.Name + (holder != null ? " on " + holder : "") + " in the loaded scenes"); return; }
		MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
		if (m == null) { Say("error: " + type.Name + " has no public method " + method + (arg == null ? "()" : "(arg)")); return; }
		object[] args = arg == null ? new object[0] : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
		try { m.Invoke(c, args); }
		catch (TargetInvocationException e) { Say("Exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + type.Name + "." + method + ")"); }
	}

	static object Convert(string s, Type t)
	{
		if (t.IsEnum) return Enum.Parse(t, s, true);
		return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	/// <summary>The player's car: GameManager's car in a level (it changes in time trials and multi-car levels),
	/// else the object tagged "Player", else the one with CustomPlayerController.</summary>
	static GameObject Car()
	{
		if (GameManager.gameManager != null && GameManager.gameManager.myCar != null) return GameManager.gameManager.myCar.gameObject;
		GameObject car = null;
		try { car = GameObject.FindWithTag("Player"); } catch (Exception) { }
		if (car == null) car = Object.FindObjectOfType<CustomPlayerController>()?.gameObject;
		if (car == null) throw new Exception("no player car (tag Player or CustomPlayerController)");
		return car;
	}

	/// <summary>`trigger PHASE NAME [OTHER]`: NAME's trigger with the player's car, or with the live object OTHER (an AI car's sensor...).</summary>
	void Trigger(string phase, string[] names)
	{
		GameObject other = names.Length > 1 ? GameObject.Find(names[1]) : Car();
		if (other == null) Say("error: no live object named " + names[1]);
		else Contact(names[0], o => Engine.Trigger(other, o, char.ToUpper(phase[0]) + phase.Substring(1).ToLower()));
	}

	void Contact(string name, Action<GameObject> act)
	{
		GameObject o = GameObject.Find(name);
		if (o == null) Say("error: no live object named " + name);
		else act(o);
	}

	void Show()
	{
		Scene active = SceneManager.GetActiveScene();
		for (int i = 0; i < SceneManager.sceneCount; i++)
		{
			Scene s = SceneManager.GetSceneAt(i);
			Say("scene " + s.name + (s == active ? " (active)" : ""));
		}
		foreach (Text t in Object.FindObjectsOfType<Text>())
			if (t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text)) Say("text " + t.name + ": " + t.text);
		foreach (Button b in Object.FindObjectsOfType<Button>())
			if (b.gameObject.activeInHierarchy && !b.interactable) Say("button " + b.name + ": disabled");
	}

	void Prefs(string key)
	{
		if (!PlayerPrefs.HasKey(key)) { Say(key + " = (not set)"); return; }
		string s = PlayerPrefs.GetString(key, null);
		if (s == null)
		{
			int i = PlayerPrefs.GetInt(key, int.MinValue);
			s = i != int.MinValue ? i.ToString() : PlayerPrefs.GetFloat(key, 0f).ToString(CultureInfo.InvariantCulture);
		}
		Say(key + " = " + s);
	}

	Type FindAnyType(string name)
	{
		return assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(x => x.Name == name);
	}

	Type FindType(string name)
	{
		foreach (Assembly a in assemblies)
		{
			Type t = a.GetType(name) ?? a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
			if (t != null) return t;
		}
		return null;
	}

	// ---- scenes ----

	/// <summary>The entries for a scene: exact name first, then patterns "Prefix*" ("$n" = the rest of the name).</summary>
	JsonArray Entries(JsonObject table, string name, out string rest)
	{
		rest = "";
		if (table.TryGetPropertyValue(name, out JsonNode exact)) return exact as JsonArray ?? new JsonArray(exact.DeepClone());
		foreach (var kv in table)
			if (kv.Key.EndsWith("*") && name.StartsWith(kv.Key.TrimEnd('*')))
			{
				rest = name.Substring(kv.Key.Length - 1);
				return kv.Value as JsonArray ?? new JsonArray(kv.Value.DeepClone());
			}
		return null;
	}

	void BuildScene(string scene)
	{
		JsonArray entries = Entries(data["scenes"].AsObject(), scene, out string n);
		if (entries == null) { Say("[player] scene " + scene + " is not in the table: it loads empty"); return; }
		Build(entries, n, scene);
	}

	/// <summary>Makes the entries' objects, fills their fields, then switches off the inactive objects and disabled scripts.</summary>
	List<(GameObject go, JsonObject e)> Build(JsonArray entries, string n, string where)
	{
		var built = new List<(GameObject go, JsonObject e)>();
		foreach (JsonNode e in entries)
			try { Make(e, n, null, built); }
			catch (Exception ex) { Say("[player] " + where + ": " + e.ToJsonString() + ": " + ex.Message); }
		foreach (var b in built) Fill(b.go, b.e, built, 0);
		foreach (var b in built) if (b.e["active"] is JsonNode a && !(bool)a) b.go.SetActive(false);
		foreach (var b in built) if (b.e["enabled"] is JsonNode en && !(bool)en && b.go.GetComponent(FindType((string)b.e["script"])) is Behaviour bh) bh.enabled = false;
		return built;
	}

	/// <summary>An entry as an object: a plain string is a template name or a script name; "base" merges a template.</summary>
	JsonObject Expand(JsonNode node, string n)
	{
		JsonObject templates = data["templates"] as JsonObject;
		JsonObject e;
		if (node is JsonValue)
		{
			string s = (string)node;
			e = templates != null && templates[s] is JsonObject t ? (JsonObject)t.DeepClone() : new JsonObject { ["script"] = s };
		}
		else e = (JsonObject)node.DeepClone();
		if (e["base"] is JsonNode bn && templates?[(string)bn] is JsonObject bt)
		{
			JsonObject merged = (JsonObject)Expand(bt, n).DeepClone();
			foreach (var kv in e.ToList())
			{
				if (kv.Key == "fields" && merged["fields"] is JsonObject mf)
					foreach (var f in ((JsonObject)kv.Value).ToList()) mf[f.Key] = f.Value?.DeepClone();
				else if (kv.Key != "base") merged[kv.Key] = kv.Value?.DeepClone();
			}
			e = merged;
		}
		return (JsonObject)Subst(e, n);
	}

	/// <summary>Replaces "$n" in every string with the part of the scene or path name that "*" matched ("$i": the copy number);
	/// a string that is only the token becomes a number when it is one.</summary>
	static JsonNode Subst(JsonNode node, string n, string token = "$n")
	{
		if (node is JsonObject o) { foreach (var kv in o.ToList()) o[kv.Key] = Subst(kv.Value?.DeepClone(), n, token); return o; }
		if (node is JsonArray a) { var na = new JsonArray(); foreach (var x in a) na.Add(Subst(x?.DeepClone(), n, token)); return na; }
		if (node is JsonValue v && v.TryGetValue(out string s) && s.Contains(token))
			return s == token && int.TryParse(n, out int i) ? JsonValue.Create(i) : s == token + "+1" && int.TryParse(n, out int j) ? JsonValue.Create(j + 1)
				: JsonValue.Create(s.Replace(token, n));
		return node;
	}

	GameObject NewObject(string name)
	{
		return buildingPrefab ? Engine.NewAsset(name) : new GameObject(name);
	}

	/// <summary>Makes the entry's object (and its copies and children) with its components; fields come later.</summary>
	void Make(JsonNode node, string n, Transform parent, List<(GameObject, JsonObject)> built)
	{
		JsonObject e = Expand(node, n);
		int copies = e["copies"] is JsonNode c ? (int)c : 0;
		for (int i = 1; i <= Math.Max(copies, 1); i++)
		{
			JsonObject one = copies > 0 ? (JsonObject)Subst(e.DeepClone(), i.ToString(), "$i") : e;
			string script = one["script"]?.ToString();
			var go = NewObject(one["name"]?.ToString() ?? script ?? "GameObject");
			if (parent != null) go.transform.SetParent(parent, false);
			if (one["tag"] is JsonNode tag) go.tag = (string)tag;
			foreach (string s in Scripts(one)) AddScript(go, s);
			built.Add((go, one));
			if (one["children"] is JsonArray kids) foreach (JsonNode k in kids) Make(k, n, go.transform, built);
		}
	}

	static IEnumerable<string> Scripts(JsonObject e)
	{
		if (e["script"] != null) yield return (string)e["script"];
		if (e["add"] is JsonArray add) foreach (JsonNode s in add) yield return (string)s;
	}

	Component AddScript(GameObject go, string script)
	{
		Type t = FindType(script);
		if (t == null) { Say("[player] no script " + script + " (on " + go.name + ")"); return null; }
		Component c = go.GetComponent(t) ?? go.AddComponent(t);
		if (!buildingPrefab) made.Add(c);
		return c;
	}

	// ---- inspector fields ----

	static bool Inspector(FieldInfo f)
	{
		if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
		if (f.GetCustomAttributes(true).Any(a => a.GetType().Name == "HideInInspector")) return false;
		return f.IsPublic || f.GetCustomAttributes(true).Any(a => a.GetType().Name == "SerializeField");
	}

	static IEnumerable<FieldInfo> Fields(Type t)
	{
		for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (Inspector(f)) yield return f;
	}

	/// <summary>Fills the inspector fields of every game script on the object: values from the entry, else blank placeholders.</summary>
	void Fill(GameObject go, JsonObject e, List<(GameObject go, JsonObject e)> scene, int depth)
	{
		JsonObject values = e?["fields"] as JsonObject ?? new JsonObject();
		foreach (Component c in go.GetComponents<Component>())
			if (c is MonoBehaviour && !(c.GetType().Namespace ?? "").StartsWith("UnityEngine"))
				FillObject(c, c.GetType(), go, values, scene, depth);
			else
				// An engine component's own serialized settings (Renderer.sharedMaterials, Slider.maxValue...) by property name.
				foreach (var kv in values)
					if (c.GetType().GetProperty(kv.Key) is PropertyInfo p && p.CanWrite && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(Object))
						p.SetValue(c, Value(p.PropertyType, kv.Key, kv.Value, go, scene, depth));
	}

	void FillObject(object target, Type type, GameObject holder, JsonObject values, List<(GameObject go, JsonObject e)> scene, int depth)
	{
		foreach (FieldInfo f in Fields(type))
		{
			try
			{
				if (values.TryGetPropertyValue(f.Name, out JsonNode v))
					f.SetValue(target, Value(f.FieldType, f.Name, v, holder, scene, depth));
				else if (f.GetValue(target) is object cur) FillExisting(cur, f, holder, scene, depth);
				else f.SetValue(target, Blank(f.FieldType, f.Name, holder, scene, depth));
			}
			catch (Exception ex)
			{
				Say("[player] " + type.Name + "." + f.Name + ": " + ex.Message);
			}
		}
	}

	/// <summary>A field that already has a value: fill null slots of its arrays/lists and nested serializable objects.</summary>
	void FillExisting(object cur, FieldInfo f, GameObject holder, List<(GameObject go, JsonObject e)> scene, int depth)
	{
		Type el = Element(f.FieldType);
		if (cur is IList list && el != null && typeof(Object).IsAssignableFrom(el))
		{
			for (int i = 0; i < list.Count; i++)
				if (!(list[i] is Object o) || o == null) list[i] = Blank(el, f.Name + i, holder, scene, depth);
		}
		else if (Nested(f.FieldType) && depth < 4) FillObject(cur, f.FieldType, holder, new JsonObject(), scene, depth + 1);
	}

	static Type Element(Type t)
	{
		if (t.IsArray) return t.GetElementType();
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
		return null;
	}

	static bool Nested(Type t)
	{
		return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && Element(t) == null && t.IsSerializable
			&& !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null;
	}

	static bool StartsInactive(string field)
	{
		string f = field.ToLowerInvariant();
		return f.Contains("panel") || f.Contains("popup");
	}

	/// <summary>What the scene file would hold in an unset field: a blank placeholder, an empty array, "" or a new serializable object.</summary>
	object Blank(Type t, string field, GameObject holder, List<(GameObject go, JsonObject e)> scene, int depth)
	{
		Type el = Element(t);
		if (el != null) return MakeList(t, 0);
		if (t == typeof(string)) return "";
		if (Nested(t))
		{
			object o = Activator.CreateInstance(t);
			if (depth < 4) FillObject(o, t, holder, new JsonObject(), scene, depth + 1);
			return o;
		}
		if (!typeof(Object).IsAssignableFrom(t)) return null;
		return Placeholder(t, field, holder, scene, depth, null);
	}

	static IList MakeList(Type t, int length)
	{
		if (t.IsArray) return Array.CreateInstance(t.GetElementType(), length);
		var list = (IList)Activator.CreateInstance(t);
		for (int i = 0; i < length; i++) list.Add(null);
		return list;
	}

	/// <summary>A placeholder for a UnityEngine.Object field. Game scripts link to the scene's own instance when there is one.</summary>
	Object Placeholder(Type t, string field, GameObject holder, List<(GameObject go, JsonObject e)> scene, int depth, JsonObject e)
	{
		if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
		{
			if (e == null && typeof(MonoBehaviour).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("UnityEngine"))
				foreach (var b in scene)
					if (b.go.GetComponent(t) is Component own) return own;
			if (e == null && depth >= 3) return null;
			Type ct = Concrete(t);
			if (ct == null && t != typeof(GameObject)) return null;
			var go = NewObject(e?["name"]?.ToString() ?? field);
			go.transform.SetParent(holder.transform, false);
			if (e?["tag"] is JsonNode tag) go.tag = (string)tag;
			Component c = ct == null || ct == typeof(Transform) ? null : go.GetComponent(ct) ?? go.AddComponent(ct);
			if (e != null) foreach (string s in Scripts(e)) AddScript(go, s);
			Fill(go, e, scene, depth + 1);
			bool active = e?["active"] is JsonNode a ? (bool)a : !StartsInactive(field);
			if (!active) go.SetActive(false);
			if (t == typeof(GameObject)) return go;
			return ct == typeof(Transform) ? go.transform : c;
		}
		if (t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null) return null;
		var asset = (Object)Activator.CreateInstance(t);
		asset.name = e?["name"]?.ToString() ?? field;
		return asset;
	}

	/// <summary>The component type to add for a field type: itself, or the first concrete engine subclass of an abstract one.</summary>
	static Type Concrete(Type t)
	{
		if (t == typeof(GameObject)) return null;
		if (!t.IsAbstract) return t;
		return t.Assembly.GetTypes().Where(x => t.IsAssignableFrom(x) && !x.IsAbstract).OrderBy(x => x.Name).FirstOrDefault();
	}

	/// <summary>A field value given in the data file (see scenes.json's top comment).</summary>
	object Value(Type t, string field, JsonNode v, GameObject holder, List<(GameObject go, JsonObject e)> scene, int depth)
	{
		Type el = Element(t);
		bool objects = typeof(Object).IsAssignableFrom(el ?? t);
		if (v == null) return el != null ? MakeList(t, 0) : null;
		if (!objects) return v.Deserialize(t, json);
		if (el != null)
		{
			JsonNode[] items = v is JsonArray arr ? arr.ToArray()
				: v is JsonObject each ? Enumerable.Range(0, (int)each["length"]).Select(i => each.DeepClone()).ToArray()
				: Enumerable.Repeat<JsonNode>(null, (int)v).ToArray();
			IList list = MakeList(t, items.Length);
			for (int i = 0; i < items.Length; i++)
				list[i] = items[i] == null ? Blank(el, field + i, holder, scene, depth) : Value(el, field + i, items[i], holder, scene, depth);
			return list;
		}
		if (v is JsonValue jv && jv.TryGetValue(out bool on))
			return Placeholder(t, field, holder, scene, depth, new JsonObject { ["active"] = on });
		if (v is JsonObject eo) return Placeholder(t, field, holder, scene, depth, eo);
		string s = (string)v;
		if (s.StartsWith("@"))
		{
			string name = s.Substring(1);
			GameObject go = scene.Select(b => b.go).FirstOrDefault(g => g.name == name) ?? GameObject.Find(name);
			if (go == null) { Say("[player] " + field + ": no object " + name); return null; }
			if (t == typeof(GameObject)) return go;
			if (t == typeof(Transform)) return go.transform;
			return go.GetComponent(t);
		}
		throw new Exception("cannot read " + v.ToJsonString());
	}

	// ---- prefabs and art (Resources.Load) ----

	Object LoadAsset(string path, Type type)
	{
		if (prefabs.TryGetValue(path, out Object cached)) return cached;
		if (data["assets"] is JsonObject assets && Entries(assets, path, out _) is JsonArray kind && FindAnyType((string)kind[0]) is Type at)
		{
			var asset = (Object)Activator.CreateInstance(at);
			asset.name = Path.GetFileName(path);
			return prefabs[path] = asset;
		}
		JsonArray entries = Entries(data["prefabs"].AsObject(), path, out string n);
		if (entries == null) return null;
		List<(GameObject go, JsonObject e)> built;
		buildingPrefab = true;
		try { built = Build(entries, n, path); }
		finally { buildingPrefab = false; }
		return prefabs[path] = built.Count > 0 ? built[0].go : null;
	}
}
