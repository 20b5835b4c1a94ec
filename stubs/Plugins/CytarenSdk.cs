// Stand-in for the ad-mediation SDK hub and its Java side. It answers as the service does in normal
// operation: ads on and not removed, the game's ads allowed (kill switch not triggered), status 1. Calls that
// would show an ad only log a line. The Android bridge is an AndroidJavaClass (it logs each call); the
// game's wrappers reach it only when Application.platform is Android.
using System;
using UnityEngine;

public enum AdSdkType
{
	ERSANSAN,
	MGC,
	MOMOYU,
	VUNGLE
}

public class CytarenSdk : MonoBehaviour
{
	private static CytarenSdk instance;
	private static AndroidJavaClass unityJo;

	public AdSdkType CurrentSdkType;
	public bool TEST_ERSANSAN;
	public bool TEST_MGC;

	/// <summary>
	/// Prefab of the game's video-loading overlay (a LoadingVideoAdsProcess); typed dynamic because this
	/// assembly cannot name the game's types.
	/// </summary>
	public dynamic loadingAdPref;

	public static string serviceId;
	public static Action videoComplete;

	/// <summary>
	/// The SDK object; made (and kept across scene loads) on first use when the scene has none.
	/// </summary>
	public static CytarenSdk Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("CytarenSdk");
				instance = go.AddComponent<CytarenSdk>();
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}

	/// <summary>
	/// Ads have not been removed.
	/// </summary>
	public static bool IsNoAds
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// The remote switch lets the game show its ads.
	/// </summary>
	public static bool isShowGameAd
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// The service's ad status: 1, normal (3 is under review, 4 review over).
	/// </summary>
	public static int serviceAdStatus
	{
		get
		{
			return 1;
		}
	}

	public static AndroidJavaClass UnityJo
	{
		get
		{
			if (unityJo == null)
			{
				unityJo = new AndroidJavaClass("com.sdk.ads.UnityBridge");
			}
			return unityJo;
		}
	}

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public static void LogD(string msg)
	{
		Debug.Log("[Ad SDK] " + msg);
	}

	/// <summary>
	/// Reports the ad the game asks for; nothing is shown.
	/// </summary>
	public static void SimAdsStatus(string adType)
	{
		Debug.Log("[Ad SDK] ad requested: " + adType + " (not shown)");
	}

	public void ShowBigNativeBottom()
	{
		Debug.Log("[Ad SDK] ShowBigNativeBottom: no ad loaded");
	}

	public void CloseBigNative()
	{
		Debug.Log("[Ad SDK] CloseBigNative");
	}

	public void ShowBannerBottom()
	{
		Debug.Log("[Ad SDK] ShowBannerBottom: no ad loaded");
	}
}
