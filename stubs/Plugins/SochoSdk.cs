// Stand-in for a second outside ad SDK: its interstitial only logs a line.
using UnityEngine;

public class SochoSdk : MonoBehaviour
{
	private static SochoSdk instance;

	/// <summary>
	/// The SDK object; made (and kept across scene loads) on first use when the scene has none.
	/// </summary>
	public static SochoSdk Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("SochoSdk");
				instance = go.AddComponent<SochoSdk>();
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void ShowInterstitial()
	{
		Debug.Log("[Ad SDK 2] ShowInterstitial: no ad loaded");
	}
}
