/*
 * Wraps the MGC platform's Android ad calls. Interstitials and full videos go straight to static
 * Java methods through CytarenSdk.UnityJo, and only PlayFullVideoTime throttles, allowing one full
 * video per 30 seconds of unscaled time. The rewarded video puts its callback in the shared
 * CytarenSdk.videoComplete field before the call.
 */
using UnityEngine;

public class MengGongChang 
{

    #region MengGongChang

    /// <summary>
    /// Starting at 0 holds back the first timed full video until unscaledTime passes 30 seconds.
    /// </summary>
    private static float last_fullVideo_time = 0;
    private static int fullScreenLimitTime
    {
        get
        {
            return 30;
        }
    }


    public static void ShowInter()
    {
        CytarenSdk.LogD("Interstitial(MGC)");
        CytarenSdk.SimAdsStatus("Interstitial");
        // Checked before the platform guard, so with isShowGameAd false the app quits on any
        // platform.
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }
        if (Application.platform != RuntimePlatform.Android ||
            CytarenSdk.IsNoAds ||
            CytarenSdk.Instance.CurrentSdkType != AdSdkType.MGC)
            return;
        CytarenSdk.UnityJo.CallStatic("showInterstitialAd");

    }
    /// <summary>
    /// There is no interval check here; every call reaches ShowInter.
    /// </summary>
    public static void ShowInterstitial()
    {
        ShowInter();
    }

    public static void PlayFullVideo()
    {
        CytarenSdk.LogD("PlayFullVideo(MGC)");
        CytarenSdk.SimAdsStatus("FullVideo");
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }
        if (Application.platform != RuntimePlatform.Android ||
            CytarenSdk.IsNoAds ||
            CytarenSdk.Instance.CurrentSdkType != AdSdkType.MGC)
            return;
        CytarenSdk.UnityJo.CallStatic("playFullVideo");

    }
    /// <summary>
    /// 全屏广告时间间隔
    /// </summary>
    public static void PlayFullVideoTime()
    {
        // With TEST_MGC set under another SDK, the timing and logging run, but PlayFullVideo's
        // SDK-type guard skips the Java call.
        if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.MGC || CytarenSdk.Instance.TEST_MGC)
        {
            if (Time.unscaledTime - last_fullVideo_time > fullScreenLimitTime)
            {
                CytarenSdk.LogD("PlayFullVideoTime(MGC)");
                CytarenSdk.SimAdsStatus("FullVideo");
                // The time is stamped even when PlayFullVideo then quits or returns early.
                // PlayFullVideo also logs and reports FullVideo a second time.
                last_fullVideo_time = Time.unscaledTime;
                PlayFullVideo();
            }


        }


    }
    private static void PlayRewardVideo()
    {
        if (Application.platform != RuntimePlatform.Android ||
            CytarenSdk.IsNoAds ||
            CytarenSdk.Instance.CurrentSdkType != AdSdkType.MGC)
            return;
        // The platform guard runs first, so this quit only happens on Android with MGC active.
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }
        CytarenSdk.UnityJo.CallStatic("playVideo");

    }
    public static void PlayVideo(System.Action _delegateEvent)
    {
        if (Application.platform != RuntimePlatform.Android ||
            CytarenSdk.IsNoAds ||
            CytarenSdk.Instance.CurrentSdkType != AdSdkType.MGC)
            return;

        CytarenSdk.videoComplete = _delegateEvent;
        PlayRewardVideo();

    }
    #endregion
}
