// Stands in for Unity's engine API: Resources. A file under the Resources folder beside the running
// assembly whose path without extension matches (case aside) loads as a TextAsset. A prefab that is
// not there is a blank placeholder GameObject whose GetComponent<T>() adds T the first time it is asked;
// any other asset type that is not there is a blank instance of that type. A prefab that is there is a
// text file "<name>.prefab": one part a line, its path under the root and its local position
// ("Root/Hand 0.2 1.6 0.3"); the rest of it is blank as above.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public sealed class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static class Resources
	{
		static Dictionary<string, string> s_Files;
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		static string Key(string path)
		{
			return (path ?? "").Replace('\\', '/').Trim('/').ToLowerInvariant();
		}

		static Dictionary<string, string> Files
		{
			get
			{
				if (s_Files != null) return s_Files;
				s_Files = new Dictionary<string, string>();
				string root = Path.Combine(AppContext.BaseDirectory, "Resources");
				if (Directory.Exists(root))
				{
					foreach (string f in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
					{
						string rel = Path.GetRelativePath(root, f);
						string dir = Path.GetDirectoryName(rel);
						string key = Key(Path.Combine(dir ?? "", Path.GetFileNameWithoutExtension(rel)));
						if (!s_Files.ContainsKey(key)) s_Files[key] = f;
					}
				}
				return s_Files;
			}
		}

		static bool WantsText(Type type) { return type == typeof(Object) || type == typeof(TextAsset); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = Key(path);
			string file;
			if ((systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object)) && Files.TryGetValue(key, out file)
				&& file.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase))
			{
				Object prefab;
				if (!s_Cache.TryGetValue(typeof(GameObject).FullName + "|res|" + key, out prefab))
				{
					prefab = LoadPrefab(file);
					s_Cache[typeof(GameObject).FullName + "|res|" + key] = prefab;
				}
				return prefab;
			}
			if (WantsText(systemTypeInstance) && Files.TryGetValue(key, out file))
			{
				Object cached;
				if (!s_Cache.TryGetValue("text|" + key, out cached))
				{
					cached = new TextAsset(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file));
					s_Cache["text|" + key] = cached;
				}
				return cached;
			}
			return Placeholder("res|" + key, systemTypeInstance, Path.GetFileName((path ?? "").Replace('\\', '/').TrimEnd('/')));
		}

		static GameObject LoadPrefab(string file)
		{
			var go = new GameObject(Path.GetFileNameWithoutExtension(file), true, null);
			go.m_AutoAdd = true;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (f.Length == 0 || f[0].StartsWith("#")) continue;
				// The root is a blank placeholder: finding a path makes its parts.
				Transform t = go.transform.Find(f[0]);
				if (f.Length >= 4)
					t.localPosition = new Vector3(float.Parse(f[1], CultureInfo.InvariantCulture), float.Parse(f[2], CultureInfo.InvariantCulture), float.Parse(f[3], CultureInfo.InvariantCulture));
			}
			return go;
		}

		// The blank stand-in for an asset that is not here (TextAsset: none, as its text would be).
		internal static Object Placeholder(string key, Type type, string name)
		{
			if (type == typeof(TextAsset)) return null;
			Type asked = type;
			bool component = typeof(Component).IsAssignableFrom(type);
			if (type == typeof(Object) || component) type = typeof(GameObject);
			Object o;
			string cacheKey = type.FullName + "|" + key;
			if (!s_Cache.TryGetValue(cacheKey, out o))
			{
				if (type == typeof(GameObject))
				{
					var go = new GameObject(name, true, null);
					go.m_AutoAdd = true;
					o = go;
				}
				else if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
				else o = Object.CreateBlank(type, name);
				s_Cache[cacheKey] = o;
			}
			return component ? ((GameObject)o).GetComponent(asked == typeof(Component) ? typeof(Transform) : asked) : o;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object
		{
			var list = new List<T>();
			foreach (Object o in LoadAll(path, typeof(T))) if (o is T) list.Add((T)o);
			return list.ToArray();
		}
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var list = new List<Object>();
			if (!WantsText(systemTypeInstance)) return list.ToArray();
			string key = Key(path);
			var keys = new List<string>(Files.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string k in keys)
				if (key.Length == 0 || k == key || k.StartsWith(key + "/")) list.Add(Load(k, typeof(TextAsset)));
			return list.ToArray();
		}

		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			var r = new ResourceRequest();
			r.asset = Load(path, type);
			r.Complete();
			return r;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			var op = new AsyncOperation();
			op.Complete();
			return op;
		}

		public static void UnloadAsset(Object assetToUnload) { }

		internal static void Reset()
		{
			s_Files = null;
			s_Cache.Clear();
		}
	}
}
