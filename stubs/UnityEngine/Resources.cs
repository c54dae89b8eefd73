// Stand-in for UnityEngine.Resources (Unity 4). Paths are relative to Engine.ResourcesFolder, without extension, and
// case-insensitive. GameObjects come from the prefab registry (Engine.RegisterPrefab); files give TextAsset
// (.xml/.txt/.json/.bytes), AudioClip (.wav) or Texture2D (.png/.jpg/.jpeg/.tga); anything else, or nothing of the
// asked type, gives null. A file is loaded once; later loads return the same object.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static string listedFolder;
		static List<string> files;

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, System.Type systemTypeInstance)
		{
			path = Clean(path);
			GameObject prefab;
			if (Engine.prefabs.TryGetValue(path, out prefab) && systemTypeInstance.IsInstanceOfType(prefab))
				return prefab;
			foreach (string file in Files())
			{
				if (!string.Equals(WithoutExtension(file), path, StringComparison.OrdinalIgnoreCase))
					continue;
				Object o = LoadFile(file);
				if (o != null && systemTypeInstance.IsInstanceOfType(o))
					return o;
			}
			return null;
		}

		// Everything of the type in the folder and its subfolders.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string prefix = Clean(path);
			prefix = prefix.Length == 0 ? "" : prefix + "/";
			List<T> result = new List<T>();
			foreach (string file in Files())
			{
				if (!file.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
					continue;
				T o = LoadFile(file) as T;
				if (o != null)
					result.Add(o);
			}
			foreach (KeyValuePair<string, GameObject> pair in Engine.prefabs)
				if (pair.Key.Replace('\\', '/').StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && pair.Value is T)
					result.Add(pair.Value as T);
			return result.ToArray();
		}

		internal static void Clear()
		{
			loaded.Clear();
			files = null;
		}

		static string Clean(string path)
		{
			return path.Replace('\\', '/').Trim('/');
		}

		static string WithoutExtension(string file)
		{
			int dot = file.LastIndexOf('.');
			return dot > file.LastIndexOf('/') ? file.Substring(0, dot) : file;
		}

		// Files under the Resources folder, relative with '/', in ordinal order.
		static List<string> Files()
		{
			if (files == null || listedFolder != Engine.ResourcesFolder)
			{
				listedFolder = Engine.ResourcesFolder;
				files = new List<string>();
				if (Directory.Exists(listedFolder))
					foreach (string f in Directory.GetFiles(listedFolder, "*", SearchOption.AllDirectories))
						files.Add(Path.GetRelativePath(listedFolder, f).Replace('\\', '/'));
				files.Sort(StringComparer.Ordinal);
			}
			return files;
		}

		static Object LoadFile(string file)
		{
			Object o;
			if (loaded.TryGetValue(file, out o))
				return o;
			string name = Path.GetFileNameWithoutExtension(file);
			string full = Path.Combine(listedFolder, file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".xml":
				case ".txt":
				case ".json":
				case ".bytes":
					o = new TextAsset(name, File.ReadAllBytes(full));
					break;
				case ".wav":
					o = new AudioClip(name, File.ReadAllBytes(full));
					break;
				case ".png":
				case ".jpg":
				case ".jpeg":
				case ".tga":
					o = new Texture2D();
					o.name = name;
					break;
				default:
					o = null;
					break;
			}
			loaded[file] = o;
			return o;
		}
	}
}
