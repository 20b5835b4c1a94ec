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

	public AVManagedGameObject(GameObject gameObject, GameObject prefab)
	{
		this.gameObject = gameObject;
		transform = gameObject.transform;
		Prefab = prefab;
	}
}
