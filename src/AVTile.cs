using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tile definition from the tile data: a cell of road of one type, with its coins, coin curves,
/// obstacles and power-up slots, all placed relative to the cell's centre.
/// </summary>
public class AVTile
{
	/// <summary>
	/// A plain straight with nothing on it: the start of a road, and the road ahead of a death rocket.
	/// </summary>
	public static AVTile StraightEmpty { get; } = new AVTile { Name = "StraightEmpty", Type = enCellType.Run };

	public string Name;
	public enCellType Type;
	public Vector3[] CoinLocations = new Vector3[0];
	public AVCoinCurveDefinition[] CoinCurves = new AVCoinCurveDefinition[0];
	public List<AGObstacleDefinition> Obstacles = new List<AGObstacleDefinition>();
	public List<AVPowerupDefinition> Powerups = new List<AVPowerupDefinition>();

	/// <summary>
	/// The definition a new cell gets. The tutorial clears the name of the cell's definition once its
	/// step is done, so each cell has its own; the coin, obstacle and power-up lists stay shared.
	/// </summary>
	public AVTile Copy()
	{
		return (AVTile)MemberwiseClone();
	}
}
