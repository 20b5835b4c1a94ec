/*
 * Pairs one theme with a Resources prefab path, registers itself with the environment manager when
 * constructed, and loads or drops the prefab on request.
 */
using UnityEngine;

public class BMXEnvironmentAssetData {
	public enCellTheme Theme;
	public string Path;
	private GameObject _ObjectData;

	public BMXEnvironmentAssetData(enCellTheme theme, string path) {
		this.Theme = theme;
		this.Path = path;

		// No Equals override exists, so Contains compares references and each new instance is
		// added once; constructing one also creates the manager singleton if needed.
		if(!BMXEnvironmentManager.Instance.AssetData.Contains(this)) {
			BMXEnvironmentManager.Instance.AssetData.Add(this);
		}
	}

	public GameObject ObjectData {
		get {
			// Reading before Load, after Unload or after a failed load logs an error and returns
			// null.
			if(_ObjectData == null) {
				Debug.LogError("BatmanEnvironmentAssetData.ObjectData_get(): Returning a GameObject that hasn't yet been loaded! [" + Path + "]");
			}

			return _ObjectData;
		}
	}

	public void Load() {
		_ObjectData = Resources.Load(Path, typeof(GameObject)) as GameObject;

		if(_ObjectData == null) {
			Debug.LogError("BatmanEnvironmentAssetData.Load: Issue loading GameObject from path: " + Path);
		}
	}

	public void Unload() {
		_ObjectData = null;
	}
}
