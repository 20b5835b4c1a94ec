// Stand-in for the Unity engine: Resources (text assets from the output folder's Resources/, blank placeholders otherwise) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] data;

		internal TextAsset(byte[] bytes)
		{
			data = bytes;
		}

		public string text
		{
			get
			{
				string s = Encoding.UTF8.GetString(data);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		public override string ToString()
		{
			return text;
		}
	}

	public static class Resources
	{
		private static readonly string[] textExtensions = { ".json", ".txt", ".xml", ".bytes" };
		private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		// Called when a placeholder is first made (path, placeholder).
		public static Action<string, Object> OnPlaceholder;

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string key = "text:" + path;
				if (cache.TryGetValue(key, out Object found) && found)
				{
					return found;
				}
				foreach (string ext in textExtensions)
				{
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (File.Exists(file))
					{
						TextAsset ta = new TextAsset(File.ReadAllBytes(file));
						ta.name = Path.GetFileName(path);
						cache[key] = ta;
						return ta;
					}
				}
			}
			if (type == typeof(TextAsset))
			{
				return null;
			}
			// Where Unity returns null for a path with no asset, this stub makes a blank
			// placeholder: a prefab GameObject, a prefab holding the asked component, or a new
			// instance of the type.
			if (type == typeof(Object))
			{
				type = typeof(GameObject);
			}
			string pkey = type.FullName + ":" + path;
			if (cache.TryGetValue(pkey, out Object placeholder) && placeholder)
			{
				return placeholder;
			}
			string name = Path.GetFileName(path);
			Object made;
			if (type == typeof(GameObject))
			{
				made = EngineLoop.CreatePrefab(name);
			}
			else if (typeof(Component).IsAssignableFrom(type))
			{
				made = EngineLoop.CreatePrefab(name).AddComponent(type);
			}
			else if (type.IsAbstract)
			{
				return null;
			}
			else
			{
				made = (Object)Activator.CreateInstance(type, true);
				made.name = name;
			}
			cache[pkey] = made;
			OnPlaceholder?.Invoke(path, made);
			return made;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}

		internal static void Clear()
		{
			cache.Clear();
		}
	}
}
