/*
 * Pairs a prefab path with the GameObject that Resources.Load returns for it; the reference stays
 * null until a successful Load, and again after Unload.
 */
using System;
using UnityEngine;

#region Assets
[Serializable]
public class BMXCharacterAssetData
{
    private GameObject _ObjectData;
 
    public string Path;

    public GameObject ObjectData
    {
        get
        {
            // Logs an error but still returns null, so callers should check IsLoaded first.
            if (_ObjectData == null)
            {
                Debug.LogError(" Returning a GameObject that hasn't yet been loaded! [" + Path + "]");
            }
            return _ObjectData;
        }
    }

   
    public bool IsLoaded()
    {
        return (_ObjectData != null);
    }

    public void Load()
    {
        _ObjectData = (Resources.Load(Path, typeof(GameObject)) as GameObject);
        if (_ObjectData == null)
        {
            Debug.LogError(" Issue loading GameObject from path: " + Path);
        }
    }

    public void Unload()
    {
        _ObjectData = null;
    }
}

#endregion
