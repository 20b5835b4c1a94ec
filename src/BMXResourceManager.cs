/*
 * Scene singleton that loads and unloads lists of smart materials, skipping null entries and
 * asking Unity to free unused resources after an unload.
 */
using System.Collections.Generic;
using UnityEngine;

public class BMXResourceManager : MonoBehaviour
{
	private static readonly bool SimulateLoadingInEditor = true;
	private static BMXResourceManager _Instance;

	public static BMXResourceManager Instance
	{
		get
		{
			// Falls back to a scene search when Awake has not run yet; the result is null if no
			// instance exists.
			if (_Instance == null)
				_Instance = GameObject.FindObjectOfType<BMXResourceManager>();

			return _Instance;
		}
	}

	public List<AVSmartMaterial> NewYorkMaterials = new List<AVSmartMaterial>();


	public void Awake()
	{
		_Instance = this;
	}

	void LoadTextureList(List<AVSmartMaterial> texList)
	{
		for (int texIDX = 0; texIDX < texList.Count; ++texIDX)
		{
			if (texList[texIDX] != null)
				texList[texIDX].Load();
		}
	}

	void UnloadTextureList(List<AVSmartMaterial> texList) 
	{
		// IsInEditor always returns false, so this condition always holds and the unload always
		// runs.
		if (SimulateLoadingInEditor || IsInEditor() == false)
		{
			for (int texIDX = 0; texIDX < texList.Count; ++texIDX)
	        {
				if (texList[texIDX] != null)
					texList[texIDX].Unload();
	        }
			
	        Resources.UnloadUnusedAssets();
		}
	}

	bool IsInEditor()
	{
		return false;
	}

	void OnApplicationQuit()
	{
	}
}
