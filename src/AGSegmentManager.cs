using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chooses what the road is built from: queues the tiles of segments for the current sub-theme into
/// GameData.TileSpawnList, which csGranRun turns into cells.
/// </summary>
public static class AGSegmentManager
{
	/// <summary>
	/// Queues count segments. Tile types waiting in GameData.TileForceSpawnList come first, one tile
	/// each, in place of a segment.
	/// </summary>
	public static void AddSegments(int count)
	{
		for (int i = 0; i < count; i++)
		{
			if (GameData.TileForceSpawnList.Count > 0)
			{
				AVTile forced = GetTileOfType(GameData.TileForceSpawnList[0]);
				GameData.TileForceSpawnList.RemoveAt(0);
				GameData.TileSpawnList.Add(forced != null ? forced.Copy() : AVTile.StraightEmpty);
				continue;
			}
			AVSegmentLoader.Segment segment = PickSegment(GameData.CurrentSubTheme);
			if (segment == null)
			{
				GameData.TileSpawnList.Add(AVTile.StraightEmpty);
				continue;
			}
			foreach (string name in segment.Tiles)
			{
				AVTile tile;
				GameData.TileSpawnList.Add(AVTileLoader.Tiles.TryGetValue(name, out tile) ? tile.Copy() : AVTile.StraightEmpty);
			}
		}
	}

	/// <summary>
	/// The first tile of the type in the current sub-theme's segments, else in any segment, or null.
	/// </summary>
	private static AVTile GetTileOfType(enCellType type)
	{
		AVTile found = null;
		foreach (AVSegmentLoader.Segment segment in AVSegmentLoader.Segments)
		{
			foreach (string name in segment.Tiles)
			{
				AVTile tile;
				if (AVTileLoader.Tiles.TryGetValue(name, out tile) && tile.Type == type)
				{
					if (segment.SubThemes.Contains(GameData.CurrentSubTheme))
					{
						return tile;
					}
					found = found ?? tile;
				}
			}
		}
		return found;
	}

	/// <summary>
	/// A random segment of the sub-theme, by weight.
	/// </summary>
	private static AVSegmentLoader.Segment PickSegment(enCellSubTheme subTheme)
	{
		List<AVSegmentLoader.Segment> candidates = new List<AVSegmentLoader.Segment>();
		int total = 0;
		foreach (AVSegmentLoader.Segment segment in AVSegmentLoader.Segments)
		{
			if (segment.SubThemes.Contains(subTheme))
			{
				candidates.Add(segment);
				total += segment.Weight;
			}
		}
		if (candidates.Count == 0)
		{
			return null;
		}
		int roll = Random.Range(0, total);
		foreach (AVSegmentLoader.Segment segment in candidates)
		{
			roll -= segment.Weight;
			if (roll < 0)
			{
				return segment;
			}
		}
		return candidates[candidates.Count - 1];
	}

	/// <summary>
	/// Per-frame upkeep: segments are only chosen when csGranRun asks, so there is none.
	/// </summary>
	public static void Update()
	{
	}

	/// <summary>
	/// Segments keep no state between roads, so a new road has nothing to reset.
	/// </summary>
	public static void ResetData()
	{
	}
}
