using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;

/// <summary>
/// Reads the tile definitions from a JSON text asset in Resources: an array of tiles, enums by name,
/// vectors as [x, y, z].
/// </summary>
public static class AVTileLoader
{
	/// <summary>
	/// The loaded tiles by name.
	/// </summary>
	public static Dictionary<string, AVTile> Tiles = new Dictionary<string, AVTile>();

	public static void Load(string resourceName)
	{
		TextAsset asset = Resources.Load(resourceName) as TextAsset;
		Tiles = new Dictionary<string, AVTile>();
		foreach (AVTile tile in JsonConvert.DeserializeObject<List<AVTile>>(asset.text, Settings))
		{
			Tiles[tile.Name] = tile;
		}
	}

	public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
	{
		Converters = { new StringEnumConverter(), new Vector3Converter() },
		ObjectCreationHandling = ObjectCreationHandling.Replace
	};

	/// <summary>
	/// A Vector3 written as [x, y, z].
	/// </summary>
	public class Vector3Converter : JsonConverter<Vector3>
	{
		public override Vector3 ReadJson(JsonReader reader, Type objectType, Vector3 existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			float[] v = serializer.Deserialize<float[]>(reader);
			return new Vector3(v[0], v[1], v[2]);
		}

		public override void WriteJson(JsonWriter writer, Vector3 value, JsonSerializer serializer)
		{
			serializer.Serialize(writer, new float[] { value.x, value.y, value.z });
		}
	}
}
