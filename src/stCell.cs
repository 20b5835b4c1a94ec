using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One cell of the road: a tile about 40 long centred on CellPosition, linked to the cells around it,
/// holding the model, coins, coin rings, power-ups and obstacles placed on it.
/// </summary>
public class stCell
{
	// The ground under the rider: boxes on layer 9, which the rider's ground ray hits and its forward
	// rays skip. A cell is 39.99 long; lanes sit at x -1.5, 0 and 1.5, and a glider tilts to 4.5.
	private const int GroundLayer = 9;
	private const float GroundLength = 40f;
	private const float GroundWidth = 14f;
	// A down-hill cell drops 10 over its length (csGranRun lowers the next cell by 10).
	private const float HillDrop = 10f;
	// A mega ramp rises 3 over the first 30 of its cell, above the flat ground, so the front wheel
	// finds the ground far below at its lip and the rider takes off.
	private const float MegaRampHeight = 3f;
	private const float MegaRampRun = 30f;
	// RemoveObstaclesIfNear clears the obstacles within this distance of the rider.
	private const float NearDistance = 20f;

	public Vector3 CellPosition;
	public enCellType CellType { get; private set; }
	public enCellDir CellDirection;
	public enCellDir CellDirectionSecondary { get; private set; } = enCellDir.None;
	public enCellTheme CellTheme;
	public AVTile TileDefinition;

	public stCell NeighbourN;
	public stCell NeighbourE;
	public stCell NeighbourS;
	public stCell NeighbourW;
	public stCell Previous;

	public bool HasInitialized;
	public bool HasInitializedObstacles;
	public bool HasInitializedPowerups;
	public bool Visited;
	public bool RezUsedOnCell;

	public List<PowerUpObject> PowerUps = new List<PowerUpObject>();
	public List<Coin> m_Coins = new List<Coin>();
	public List<CoinCircleGenerator> m_CoinCircles = new List<CoinCircleGenerator>();
	public List<AGObstacle> m_ObstacleList = new List<AGObstacle>();

	private AVManagedGameObject m_CellModel;

	public stCell(Vector3 position, enCellDir dir, enCellType type, stCell previous)
	{
		CellPosition = position;
		CellDirection = dir;
		CellType = type;
		Previous = previous;
	}

	/// <summary>
	/// The cell's model; setting it gives the model the cell's ground.
	/// </summary>
	public AVManagedGameObject CellModel
	{
		get { return m_CellModel; }
		set
		{
			m_CellModel = value;
			if (value != null)
			{
				SetGround(value);
			}
		}
	}

	/// <summary>
	/// The turn of a cell's model and contents for its direction.
	/// </summary>
	public static Quaternion GetRotation(enCellDir dir)
	{
		switch (dir)
		{
			case enCellDir.East: return Quaternion.Euler(0f, 90f, 0f);
			case enCellDir.South: return Quaternion.Euler(0f, 180f, 0f);
			case enCellDir.West: return Quaternion.Euler(0f, 270f, 0f);
			default: return Quaternion.identity;
		}
	}

	/// <summary>
	/// The neighbour the road continues to, or null at the end of the road.
	/// </summary>
	public stCell GetNextCell()
	{
		switch (CellDirection)
		{
			case enCellDir.North: return NeighbourN;
			case enCellDir.East: return NeighbourE;
			case enCellDir.South: return NeighbourS;
			case enCellDir.West: return NeighbourW;
			default: return null;
		}
	}

	/// <summary>
	/// The collider of one of this cell's obstacles that holds pos, or null.
	/// </summary>
	public Transform CheckIfCollideWithAnObstacle(Vector3 pos)
	{
		for (int i = 0; i < m_ObstacleList.Count; i++)
		{
			Transform hit = m_ObstacleList[i].GetColliderAt(pos);
			if (hit != null)
			{
				return hit;
			}
		}
		return null;
	}

	// Obstacles here stand still and make no sound of their own, so a cell has nothing to update,
	// pause, mute or stop.
	public void OnUpdate()
	{
	}

	public void Pause(bool paused)
	{
	}

	public void Mute(bool mute)
	{
	}

	public void StopMovement()
	{
	}

	public void StopSounds()
	{
	}

	/// <summary>
	/// Gives back everything the cell placed: coins, coin rings, power-ups (a missed letter is killed,
	/// so the next one can spawn), obstacles and the model.
	/// </summary>
	public void Release()
	{
		for (int i = 0; i < m_Coins.Count; i++)
		{
			GameCoinManager.RecycleCoin(m_Coins[i], CoinDestroyReason.DEFAULT);
		}
		m_Coins.Clear();
		for (int i = 0; i < m_CoinCircles.Count; i++)
		{
			if (m_CoinCircles[i] != null && GameCoinManager.GetInstance() != null)
			{
				m_CoinCircles[i].Clear(GameCoinManager.GetInstance());
			}
		}
		m_CoinCircles.Clear();
		for (int i = 0; i < PowerUps.Count; i++)
		{
			if (PowerUps[i] == null)
			{
				continue;
			}
			if (PowerUps[i].mesh != null && PowerUps[i].mesh == DailyTaskManager.LetterObject)
			{
				DailyTaskManager.Manager.KillLetter();
			}
			else
			{
				PoolingManager.Recycle(PowerUps[i].mesh);
			}
		}
		PowerUps.Clear();
		RemoveObstacles();
		PoolingManager.Recycle(m_CellModel);
		m_CellModel = null;
	}

	/// <summary>
	/// Takes every obstacle off the cell, with the coins that sat on them.
	/// </summary>
	public void RemoveObstacles()
	{
		for (int i = m_ObstacleList.Count - 1; i >= 0; i--)
		{
			RemoveObstacle(i);
		}
	}

	/// <summary>
	/// Takes off the obstacles within NearDistance of the rider.
	/// </summary>
	public void RemoveObstaclesIfNear()
	{
		for (int i = m_ObstacleList.Count - 1; i >= 0; i--)
		{
			Transform t = m_ObstacleList[i].m_CachedTransform;
			if (t == null || (t.position - GameData.PlayerPosition).magnitude < NearDistance)
			{
				RemoveObstacle(i);
			}
		}
	}

	private void RemoveObstacle(int index)
	{
		AGObstacle obstacle = m_ObstacleList[index];
		if (obstacle.m_CachedTransform != null)
		{
			for (int c = m_Coins.Count - 1; c >= 0; c--)
			{
				if (m_Coins[c].transform.parent == obstacle.m_CachedTransform)
				{
					GameCoinManager.RecycleCoin(m_Coins[c], CoinDestroyReason.DEFAULT);
					m_Coins.RemoveAt(c);
				}
			}
		}
		obstacle.Release();
		m_ObstacleList.RemoveAt(index);
	}

	/// <summary>
	/// Fits the model's ground boxes to this cell's type: flat ground; a slope down tagged "Hill" for
	/// a hill; and, for a mega ramp, a ramp tagged "MegaRamp" over the flat ground. A pooled model
	/// keeps its boxes and gets them refitted.
	/// </summary>
	private void SetGround(AVManagedGameObject model)
	{
		if (model.CellGround == null)
		{
			model.CellGround = new GameObject[2];
			for (int i = 0; i < model.CellGround.Length; i++)
			{
				GameObject box = new GameObject("Ground");
				box.AddComponent<BoxCollider>();
				box.layer = GroundLayer;
				box.transform.parent = model.transform;
				model.CellGround[i] = box;
			}
		}
		GameObject ground = model.CellGround[0];
		GameObject ramp = model.CellGround[1];
		bool hill = CellType == enCellType.Hill_Down;
		SetSlope(ground.transform, new Vector3(0f, 0f, -GroundLength * 0.5f), new Vector3(0f, hill ? -HillDrop : 0f, GroundLength * 0.5f));
		// The rider keeps to a slope tagged "Hill" (BaseGamePlayer.ShouldInstaDrop).
		ground.tag = hill ? "Hill" : "Untagged";
		ramp.SetActive(CellType == enCellType.Mega_Ramp);
		if (CellType == enCellType.Mega_Ramp)
		{
			SetSlope(ramp.transform, new Vector3(0f, 0f, -GroundLength * 0.5f), new Vector3(0f, MegaRampHeight, MegaRampRun - GroundLength * 0.5f));
			ramp.tag = "MegaRamp";
		}
	}

	/// <summary>
	/// Places a 1-thick box (a unit box collider scaled by its transform) whose top runs from start
	/// to end, in the model's own space.
	/// </summary>
	private static void SetSlope(Transform box, Vector3 start, Vector3 end)
	{
		Vector3 along = end - start;
		float length = along.magnitude;
		// Positive x turns the box's forward end downwards.
		float pitch = (float)(Math.Atan2(-along.y, along.z) * 180.0 / Math.PI);
		Quaternion rotation = Quaternion.Euler(pitch, 0f, 0f);
		box.localRotation = rotation;
		box.localScale = new Vector3(GroundWidth, 1f, length);
		box.localPosition = (start + end) * 0.5f - rotation * Vector3.up * 0.5f;
	}
}
