// Stand-in for the Unity engine: PlayerPrefs, kept in memory and in one JSON file in PlayerPrefs.Folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string FileName = "playerprefs.json";
		// Each value is an int, a float or a string, kept apart as in Unity.
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private static string folder;
		private static bool loaded;

		/// <summary>
		/// Not part of Unity's PlayerPrefs; setting it drops values not yet saved and reloads from
		/// the file in the new folder.
		/// </summary>
		public static string Folder
		{
			get
			{
				if (folder is null)
				{
					string env = Environment.GetEnvironmentVariable("BMX_SAVE_DIR");
					folder = !string.IsNullOrEmpty(env) ? env : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".bmx-runner");
				}
				return folder;
			}
			set
			{
				folder = value;
				loaded = false;
				Load();
			}
		}

		private static void Load()
		{
			if (loaded)
			{
				return;
			}
			loaded = true;
			values.Clear();
			string file = Path.Combine(Folder, FileName);
			if (!File.Exists(file))
			{
				return;
			}
			JsonObject root = JsonNode.Parse(File.ReadAllText(file)) as JsonObject;
			if (root is null)
			{
				return;
			}
			foreach (KeyValuePair<string, JsonNode> p in root["int"] as JsonObject ?? new JsonObject())
			{
				values[p.Key] = p.Value.GetValue<int>();
			}
			foreach (KeyValuePair<string, JsonNode> p in root["float"] as JsonObject ?? new JsonObject())
			{
				values[p.Key] = p.Value.GetValue<float>();
			}
			foreach (KeyValuePair<string, JsonNode> p in root["string"] as JsonObject ?? new JsonObject())
			{
				values[p.Key] = p.Value.GetValue<string>();
			}
		}

		public static void Save()
		{
			Load();
			JsonObject ints = new JsonObject();
			JsonObject floats = new JsonObject();
			JsonObject strings = new JsonObject();
			foreach (KeyValuePair<string, object> p in values)
			{
				if (p.Value is int i)
				{
					ints[p.Key] = i;
				}
				else if (p.Value is float f)
				{
					floats[p.Key] = float.IsFinite(f) ? f : 0f;
				}
				else
				{
					strings[p.Key] = (string)p.Value;
				}
			}
			JsonObject root = new JsonObject { ["int"] = ints, ["float"] = floats, ["string"] = strings };
			Directory.CreateDirectory(Folder);
			File.WriteAllText(Path.Combine(Folder, FileName), root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		}

		public static void SetInt(string key, int value)
		{
			Load();
			values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			Load();
			values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Load();
			values[key] = value ?? "";
		}

		public static int GetInt(string key, int defaultValue)
		{
			Load();
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			Load();
			return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			Load();
			return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static bool HasKey(string key)
		{
			Load();
			return values.ContainsKey(key);
		}
	}
}
