/*
 * Wraps the Momoyu platform's Android calls for full videos, interstitials, banners, rewarded
 * video and addBox, with intervals measured in unscaled time. CytarenSdk.serviceAdStatus picks the
 * intervals: status 4 gives the short ones (60 s interstitial, 30 s full video and banner), and
 * any other value gives the long ones (300 s, 180 s, 180 s). The interstitial and full-video
 * timestamps start at minus their long interval, so the first request passes once unscaledTime is
 * above 0. Banner timing counts from the last close reported through UpdateLastClosedBannerTime,
 * not from the last show.
 */
using UnityEngine;

public class Momoyu
{
    #region Momoyu

    private static float last_interstitial_time = -300.0f;
    /// <summary>
    /// IsNormal sets the same 300 as the default, so only IsFrequant changes the result.
    /// </summary>
    private static int  interLimitTime
    {
        get
        {
            int interLimitTime = 300;
            if (IsNormal)
            {
                interLimitTime = 300;
            }
            if (IsFrequant)
            {
                interLimitTime = 60;
            }
            return interLimitTime;
        }
    }
    public static bool IsNormal
    {
        // Statuses 1 and 3 count as normal. Status 4 goes to IsFrequant, and any other value falls
        // back to the defaults.
        get { return CytarenSdk.serviceAdStatus == 1 || CytarenSdk.serviceAdStatus == 3; }
    }

    public static bool IsFrequant
    {
        get { return CytarenSdk.serviceAdStatus == 4; }
    }

    public static void getServiceId()
    {
        if (Application.platform != RuntimePlatform.Android ||
         CytarenSdk.IsNoAds ||
         CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
            return;
        CytarenSdk.serviceId = CytarenSdk.UnityJo.CallStatic<string>("getServiceId");
    }





    private static float last_fullVideo_time = -180.0f;
    private static int fullScreenLimitTime
    {
        get
        {
            int fullScreenLimitTime = 180;
            if (IsNormal)
            {
                fullScreenLimitTime = 180;
            }
            if (IsFrequant)
            {
                fullScreenLimitTime = 30;
            }
            return fullScreenLimitTime;
        }
    }
    public static void PlayFullVideo()
    {
        // The interval check sits inside this public method, so every caller is throttled. The
        // time is stamped before the quit and platform checks.
        if (Time.unscaledTime - last_fullVideo_time > fullScreenLimitTime)
        {
            last_fullVideo_time = Time.unscaledTime;
            CytarenSdk.LogD("PlayFullVideo(Momoyu)");
            CytarenSdk.SimAdsStatus("FullVideo");
            // Because the platform guard comes after this check, the app quits on any platform
            // when isShowGameAd is false.
            if (!CytarenSdk.isShowGameAd)
            {
                Application.Quit();
                return;
            }
            if (Application.platform != RuntimePlatform.Android ||
                CytarenSdk.IsNoAds ||
                CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
                return;
            CytarenSdk.UnityJo.CallStatic("playFullVideo");
        }


    }

    private static void PlayRewardVideo()
    {
        if (Application.platform != RuntimePlatform.Android ||
            CytarenSdk.IsNoAds ||
            CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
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
            CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
            return;

        CytarenSdk.videoComplete = _delegateEvent;
        PlayRewardVideo();

    }

    #region  MoMoYu

    public static void AddBox()
    {
        if (Application.platform != RuntimePlatform.Android ||
            CytarenSdk.IsNoAds ||
            CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
            return;
        // Has the same guard as the other calls but no quit check.
        CytarenSdk.UnityJo.CallStatic("addBox");
    }
    public static void ShowInter()
    {
        CytarenSdk.LogD("Interstitial(Momoyu)");
        CytarenSdk.SimAdsStatus("Interstitial");
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }
        if (Application.platform != RuntimePlatform.Android ||
            CytarenSdk.IsNoAds ||
            CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
            return;
        CytarenSdk.UnityJo.CallStatic("showInterstitialAd");
    }
    public static void ShowInterstitial()
    {
        if (Time.unscaledTime - last_interstitial_time > interLimitTime)
        {
            // Random.Range with int bounds excludes 100, so r runs from 0 to 99 and each kind of
            // interstitial gets 50 of the 100 values.
            int r = Random.Range(0, 100);
            if (r < 50)
            {
                Momoyu.ShowInter();
            }
            else
            {//newinterstitial
                Momoyu.ShowNewInterstitial();
            }
            // Stamped whichever branch ran, even if that branch returned early, so the next
            // attempt waits a full interval.
            last_interstitial_time = Time.unscaledTime;

        }


    }
    public static void ShowNewInterstitial()
    {
        CytarenSdk.LogD("NewInterstitial(Momoyu)");
        CytarenSdk.SimAdsStatus("NewInterstitial");
        if (!CytarenSdk.isShowGameAd)
        {
            Application.Quit();
            return;
        }
        if (Application.platform != RuntimePlatform.Android ||
            CytarenSdk.IsNoAds ||
            CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
            return;
        CytarenSdk.UnityJo.CallStatic("showNewInterstitialAd");
    }
    #endregion

    #region TuiaBanner

    /// <summary>
    /// bannerLimitTime内只弹出一次banner
    /// </summary>
    public static float last_closed_banner_time = -180;
    /// <summary>
    /// 180 by default and when the status is normal, 30 when the status is 4.
    /// </summary>
    private static int bannerLimitTime
    {
        get
        {
            int bannerLimitTime = 180;
            if (IsNormal)
            {
                bannerLimitTime = 180;
            }
            if (IsFrequant)
            {
                bannerLimitTime = 30;
            }
            return bannerLimitTime;
        }
    }
    public static void ShowBanner(int offset)
    {
        // The interval is counted from the last close. Example under the 30-second limit: after a
        // close at 100, a call at 125 is ignored and one at 131 goes on. The no-ads flag and the
        // SDK type are the only other gates.
        if (Time.unscaledTime - last_closed_banner_time > bannerLimitTime)
        {
            if (CytarenSdk.IsNoAds ||
               CytarenSdk.Instance.CurrentSdkType != AdSdkType.MOMOYU)
            {
                return;
            }
            // offset is passed unchanged to the Java showBanner method.
            CytarenSdk.UnityJo.CallStatic("showBanner", offset);
        }

    }


    /// <summary>
    /// Only this method moves last_closed_banner_time. Until it runs, the stamp stays at -180, so
    /// ShowBanner passes its interval check on every call.
    /// </summary>
    public static void UpdateLastClosedBannerTime()
    {
        Debug.Log("********* UpdateLastClosedBannerTime");
        Momoyu.last_closed_banner_time = Time.unscaledTime;

    }
    #endregion

    #endregion
}
