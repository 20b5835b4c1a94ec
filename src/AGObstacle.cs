using UnityEngine;

/// <summary>
/// An obstacle standing in a cell: its pooled object, placed from its definition.
/// </summary>
public class AGObstacle
{
	// Layers that the rider's forward rays always skip (ground and ramps 9, rider 13, 14, duck-under
	// parts 15 and 16, 17, 18): the cell's own test leaves them to the rays.
	private const int SkippedLayers = 516608;

	public readonly AVManagedGameObject m_Mesh;
	public readonly AGObstacleDefinition m_Definition;
	public readonly Transform m_CachedTransform;
	private readonly BoxCollider[] m_Colliders;

	/// <summary>
	/// Places the mesh at the definition's position in the cell, turned with the cell's direction.
	/// </summary>
	public AGObstacle(AVManagedGameObject mesh, AGObstacleDefinition definition, stCell cell)
	{
		m_Mesh = mesh;
		m_Definition = definition;
		if (mesh == null)
		{
			m_Colliders = new BoxCollider[0];
			return;
		}
		Quaternion rotation = stCell.GetRotation(cell.CellDirection);
		m_CachedTransform = mesh.transform;
		m_CachedTransform.position = cell.CellPosition + rotation * definition.Position;
		m_CachedTransform.rotation = rotation;
		m_Colliders = mesh.gameObject.GetComponentsInChildren<BoxCollider>();
	}

	/// <summary>
	/// The obstacle's collider that holds pos, or null.
	/// </summary>
	public Transform GetColliderAt(Vector3 pos)
	{
		for (int i = 0; i < m_Colliders.Length; i++)
		{
			BoxCollider box = m_Colliders[i];
			if (box && (SkippedLayers & (1 << box.gameObject.layer)) == 0 && box.bounds.Contains(pos))
			{
				return box.transform;
			}
		}
		return null;
	}

	public void Release()
	{
		PoolingManager.Recycle(m_Mesh);
	}
}
