using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One cell of the road: a tile about 40 long centred on CellPosition, linked to the cells around it,
/// holding the model, coins, coin rings, power-ups and obstacles placed on it.
/// </summary>
public class stCell
{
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

	public AVManagedGameObject CellModel;

	public stCell(Vector3 position, enCellDir dir, enCellType type, stCell previous)
	{
		CellPosition = position;
		CellDirection = dir;
		CellType = type;
		Previous = previous;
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
		PoolingManager.Recycle(CellModel);
		CellModel = null;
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
}
