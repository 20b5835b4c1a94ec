using UnityEngine;

/// <summary>
/// A pooled object: made by PoolingManager.Create from a prefab, given back with Recycle.
/// </summary>
public class AVManagedGameObject
{
	public readonly GameObject gameObject;
	public readonly Transform transform;
	public readonly GameObject Prefab;
	public bool InPool;

	/// <summary>
	/// The ground colliders a cell gave this object while it was a cell's model (see stCell).
	/// </summary>
	public GameObject[] CellGround;

	public AVManagedGameObject(GameObject gameObject, GameObject prefab)
	{
		this.gameObject = gameObject;
		transform = gameObject.transform;
		Prefab = prefab;
	}
}
