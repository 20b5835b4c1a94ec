/*
 * A lazily created singleton that holds every registered environment asset and keeps one theme's
 * assets loaded at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class BMXEnvironmentManager {
	public List<BMXEnvironmentAssetData> AssetData = new List<BMXEnvironmentAssetData>();

	private bool				m_HasLoadedTheme;
	private bool				m_HasInitialised;
	private enCellTheme		m_CurrentTheme;

	private static BMXEnvironmentManager _Instance;

	public static BMXEnvironmentManager Instance {
		get {
			if(_Instance == null) {
				_Instance = new BMXEnvironmentManager();
			}

			return _Instance;
		}
	}

	public void Initialise() {
		if(m_HasInitialised == true) {
			return;
		}

		BMXEnvironmentSet.New_York.Initialize();
		BMXEnvironmentSet.Park.Initialize();

		m_HasInitialised = true;
	}

	public void LoadEnvironment(enCellTheme theme) {
		// Reloading the theme that is already loaded does nothing. Switching themes unloads the
		// old one first; that clears m_HasLoadedTheme, which is set again below.
		if(m_HasLoadedTheme == true && m_CurrentTheme == theme) {
			return;
		}

		if(m_HasLoadedTheme == true) {
			UnloadEnvironment(m_CurrentTheme);
		}

		m_HasLoadedTheme = true;
		m_CurrentTheme = theme;

		for(int i = 0; i < AssetData.Count; i++) {
			if(AssetData[i].Theme == theme) {
				AssetData[i].Load();
			}
		}
	}

	public void UnloadEnvironment(enCellTheme theme) {
		m_HasLoadedTheme = false;

		for(int i = 0; i < AssetData.Count; i++) {
			if(AssetData[i].Theme == theme) {
				AssetData[i].Unload();
			}
		}

		// Called after the references are cleared, so Unity can free prefabs that nothing else
		// still uses.
		Resources.UnloadUnusedAssets();
	}
}
