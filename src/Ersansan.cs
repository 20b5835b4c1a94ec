/*
 * Wraps the Android ad calls for the ERSANSAN platform and spaces them out with timestamps from
 * Time.unscaledTime, so changing timeScale does not stretch the intervals. The public entry points
 * (ShowInterstitial, PlayFullVideoTime, PlayVideoTime, CheckShowInterSanfenZhong) compare the
 * elapsed time with an interval for each ad kind. Those intervals shrink once
 * CytarenSdk.serviceAdStatus is 4. The entry points then call static Java methods through
 * CytarenSdk.UnityJo. PlayVideo leaves its callback in the shared CytarenSdk.videoComplete field,
 * so a later call replaces an earlier one.
 */
using UnityEngine;

public class Ersansan
{
    #region Ersansan

    /// <summary>
    /// 爱三三 视频广告回调
    /// 返回结果: 
    /// api.adsShowErrorCallBack(-1); // 全屏没有广告
    /// api.adsShowErrorCallBack(2);  // 视频广告加载失败
    /// api.adsShowErrorCallBack(1);  // 没有点击
    /// api.adsShowSuccessCallBack(); // 看完整个视频
    /// api.adsShowSuccessCallBack(0); // 点击查看
    /// api.adsShowErrorCallBack(); // 跳转失败，重新拉去视频广告
    /// api.adsPlaySound();  // 广告关闭声音
    /// api.adsStopSound();  // 广告点击返回停止播放声音
    /// api.adsShowErrorCallBack(); // 广告关闭了，并且重新拉去了资源
    /// </summary>
	public static bool requireThreeMinutes = false;
    /// <summary>
    /// Starts at 0, which PlayVideoTime treats as "never shown", so the first reward video is not
    /// held back by the 180-second gap.
    /// </summary>
    private static float last_reward_video_time = 0;
    /// <summary>
    /// Because this starts at 0, no full video can be chosen until unscaledTime passes
    /// fullScreenLimitTime, for example 90 seconds while the status is 3.
    /// </summary>
    private static float last_fullVideo_time = 0;
    /// <summary>
    /// Kept apart from last_fullVideo_time, so CheckShowInterSanfenZhong keeps its own 180-second
    /// rhythm whatever other paths show.
    /// </summary>
    private static float last_inter_fullVideo_time = 0;

    /// <summary>
    /// Seconds between interstitials: 60 by default and while the status is 3, and 10 once the
    /// status is 4.
    /// </summary>
    private static int  interLimitTime
    {
        get
        {
            int interLimitTime = 60;
            if (IsPingCeZhong)
            {
                interLimitTime = 60;
            }
            if (IsPingCeOver)
            {
                interLimitTime = 10;
            }
            return interLimitTime;
        }
    }

    /// <summary>
    /// Seconds between full videos: 60 by default, 90 while the status is 3, and 10 once the status
    /// is 4.
    /// </summary>
    private static int fullScreenLimitTime
    {
        get
        {
            int fullScreenLimitTime = 60;
            if (IsPingCeZhong)
            {
                fullScreenLimitTime = 90;
            }
            if (IsPingCeOver)
            {
                fullScreenLimitTime = 10;
            }
            return fullScreenLimitTime;
        }
    }
    /// <summary>
    /// With the 60-second limit, starting at -60 lets the first interstitial through as soon as
    /// unscaledTime is above 0.
    /// </summary>
    private static float last_interstitial_time = -60.0f;
    //是否是排查中
    public static bool IsPingCeZhong
    {
        get { return CytarenSdk.serviceAdStatus == 3; }
    }
    //是否已经排查完成
    public static bool IsPingCeOver
    {
        get { return CytarenSdk.serviceAdStatus == 4; }
    }
    //获取广告id
    public static void getServiceId()
    {
        if (Application.platform != RuntimePlatform.Android ||
         CytarenSdk.IsNoAds ||
         CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
            return;
        // Stores the string returned by the Java getServiceId method in the shared
        // CytarenSdk.serviceId.
        CytarenSdk.serviceId = CytarenSdk.UnityJo.CallStatic<string>("getServiceId");
    }
    private static void PlayFullVideo()
    {
        CytarenSdk.LogD("PlayFullVideo(233)");
        CytarenSdk.SimAdsStatus("FullVideo");
        // The quit check comes before the platform guard, so when isShowGameAd is false the
        // application quits on any platform.
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }
        if (Application.platform != RuntimePlatform.Android ||
            CytarenSdk.IsNoAds ||
            CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
            return;
        CytarenSdk.UnityJo.CallStatic("playFullVideo");

    }



    private static void PlayRewardVideo()
    {
        // Here the platform guard runs first, so the quit below only happens on Android with this
        // SDK active.
        if (Application.platform != RuntimePlatform.Android ||
            CytarenSdk.IsNoAds ||
            CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
            return;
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
            CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
            return;

        // Stores the callback in a shared field; a second PlayVideo before the first ad ends
        // replaces it.
        CytarenSdk.videoComplete = _delegateEvent;
        PlayRewardVideo();

    }
    //3分钟内只弹出一次激励视频
    public static void PlayVideoTime()
    {
        // The != 0 test lets the very first call through. After that, calls within 180 seconds of
        // the last accepted one return. Example: an ad shown at 200 means a call at 350 is dropped
        // and a call at 381 goes on.
        if (Time.unscaledTime - last_reward_video_time < 180 && (last_reward_video_time != 0))
        {
            return;
        }
        // The time is stamped before the platform guard, so an accepted call starts the 180-second
        // wait even when nothing plays.
        last_reward_video_time = Time.unscaledTime;
        if (Application.platform != RuntimePlatform.Android ||
            CytarenSdk.IsNoAds ||
            CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
            return;

        // Clears any callback left by PlayVideo, so this unrewarded video does not fire it.
        CytarenSdk.videoComplete = null;
        PlayRewardVideo();

    }
    public static void ShowInter()
    {
        CytarenSdk.LogD("Interstitial(233)");
        CytarenSdk.SimAdsStatus("Interstitial");
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }
        if (Application.platform != RuntimePlatform.Android ||
            CytarenSdk.IsNoAds ||
            CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
            return;
        CytarenSdk.UnityJo.CallStatic("showInterstitialAd");

    }
    public static void ShowInterstitial()
    {

        // The full video has priority: when its interval has passed, it is shown and the
        // interstitial is skipped. Each branch stamps only its own time. Example with status 4
        // (both limits 10): at t=5 the full-video test fails and the interstitial runs, since
        // 5+60=65 > 10; at t=12 the full video runs.
        if (Time.unscaledTime - last_fullVideo_time > fullScreenLimitTime)
        {
            PlayFullVideo();
            last_fullVideo_time = Time.unscaledTime;
        }
        else
        {
            if (Time.unscaledTime - last_interstitial_time > interLimitTime)
            {
                ShowInter();
                last_interstitial_time = Time.unscaledTime;
            }
        }





    }
    /// <summary>
    /// 全屏广告时间间隔
    /// </summary>
    public static void PlayFullVideoTime()
    {
        // With TEST_ERSANSAN set while another SDK is current, the timing, logging and simulated
        // status still run, but the SDK-type guard below skips the Java call.
        if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.ERSANSAN || CytarenSdk.Instance.TEST_ERSANSAN)
        {
            if (Time.unscaledTime - last_fullVideo_time > fullScreenLimitTime)
            {
                CytarenSdk.LogD("PlayFullVideoTime(233)");
                CytarenSdk.SimAdsStatus("FullVideo");
                // The time is stamped before the quit and platform checks, so a skipped show still
                // restarts the interval.
                last_fullVideo_time = Time.unscaledTime;
                if (!CytarenSdk.isShowGameAd)
                {
                    Application.Quit();
                    return;
                }
                if (Application.platform != RuntimePlatform.Android ||
                    CytarenSdk.IsNoAds ||
                    CytarenSdk.Instance.CurrentSdkType != AdSdkType.ERSANSAN)
                    return;
                CytarenSdk.UnityJo.CallStatic("playFullVideo");
            }


        }


    }

    /// <summary>
    /// 全屏广告时间间隔
    /// </summary>
    public static void CheckShowInterSanfenZhong()
    {
        // Runs only when requireThreeMinutes is set and the status is 4. The first video comes
        // once unscaledTime reaches 180, because the timestamp starts at 0.
        if (!requireThreeMinutes)
        {
            return;
        }
        if (!IsPingCeOver)
        {
            return;
        }
        int sanFenZhong = 180;
        if (Time.unscaledTime - last_inter_fullVideo_time < sanFenZhong)
        {
            return;
        }
        last_inter_fullVideo_time = Time.unscaledTime;
        // PlayFullVideo has no interval check of its own, so the 180-second gap above is the only
        // throttle on this path.
        PlayFullVideo();
    }

    #endregion
}
