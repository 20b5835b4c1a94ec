using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Reads the segments from a JSON text asset in Resources: runs of tiles (by name) for the sub-themes
/// they belong to.
/// </summary>
public static class AVSegmentLoader
{
	/// <summary>
	/// A run of tiles laid one after another. Weight is its share of the random picks.
	/// </summary>
	public class Segment
	{
		public string Name;
		public List<enCellSubTheme> SubThemes = new List<enCellSubTheme>();
		public int Weight = 1;
		public List<string> Tiles = new List<string>();
	}

	public static List<Segment> Segments = new List<Segment>();

	public static void Load(string resourceName)
	{
		TextAsset asset = Resources.Load(resourceName) as TextAsset;
		Segments = JsonConvert.DeserializeObject<List<Segment>>(asset.text, AVTileLoader.Settings);
	}
}
