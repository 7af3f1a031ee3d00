// Stand-in for UnityEngine.Resources and TextAsset (Unity engine, not available here): data files from EngineHost.resourcesFolder, prefabs from the player's table.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }

		internal TextAsset(byte[] data) { this.data = data; }

		public string text { get { return Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindFile(path);
				// Each call reads the file again and builds a new TextAsset, while Unity hands
				// back the same loaded asset when one path is loaded more than once.
				if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			Object prefab = EngineHost.prefabSource == null ? null : EngineHost.prefabSource(path);
			if (prefab is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
			return prefab != null && systemTypeInstance.IsInstanceOfType(prefab) ? prefab : null;
		}

		static string FindFile(string path)
		{
			string full = Path.Combine(EngineHost.resourcesFolder, path);
			if (File.Exists(full)) return full;
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string[] found = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			Array.Sort(found, StringComparer.Ordinal);
			foreach (string f in found) if (!f.EndsWith(".meta")) return f;
			return null;
		}
	}
}
