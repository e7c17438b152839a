// Stand-in for UnityEngine's Resources and TextAsset: Engine.AssetLoader first, then text files from Engine.ResourcesPath, else a blank placeholder.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset() { data = new byte[0]; }

		internal TextAsset(byte[] bytes, string name) { data = bytes; this.name = name; }

		public string text { get { return Encoding.UTF8.GetString(data); } }

		public override string ToString() { return text; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object found = Engine.AssetLoader?.Invoke(path, systemTypeInstance);
			if (found != null) return found;
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && Engine.ResourcesPath != null)
				foreach (string ext in new[] { ".json", ".txt", ".bytes" })
				{
					string file = Path.Combine(Engine.ResourcesPath, path + ext);
					if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file), Path.GetFileName(path));
				}
			// Unity gives null for an asset it cannot find. This stub gives null only for these
			// types. For any other concrete, non-component type with a parameterless constructor,
			// it returns a new placeholder named after the last path segment.
			if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(TextAsset)
				|| systemTypeInstance.IsAbstract || typeof(Component).IsAssignableFrom(systemTypeInstance)
				|| systemTypeInstance.GetConstructor(Type.EmptyTypes) == null)
				return null;
			var placeholder = (Object)Activator.CreateInstance(systemTypeInstance);
			placeholder.name = Path.GetFileName(path);
			return placeholder;
		}
	}
}
