/*
 * Holds which ad SDK to use and whether ads are off, and converts that to and from a dictionary of
 * string values.
 */
using System.Collections.Generic;
using System;

//广告平台信息（用于动态初始化广告）
[Serializable]
public class SdkInfo
{
    public AdSdkType sdkType; //广告平台
    public bool noAd;         //是否开启广告

    public SdkInfo()
    {
    }

    public SdkInfo(AdSdkType currentSdk, bool noAd)
    {
        sdkType = currentSdk;
        this.noAd = noAd;
    }

    //将 sdkInfo 转为 json
    public Dictionary<string, object> toDict()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        //  {"sdkType":"VUNGLE","noAd":"true"}
        dict.Add("sdkType", sdkType.ToString());
        dict.Add("noAd", noAd.ToString());

        return dict;
    }

    //将 json 转为 sdkInfo
    public static SdkInfo toSdkInfo(Dictionary<string, object> dict)
    {
        // Throws if either key is missing, if the type name is not an AdSdkType member, or if noAd
        // is not the text true or false.
        return new SdkInfo((AdSdkType)Enum.Parse(typeof(AdSdkType), dict["sdkType"].ToString()), bool.Parse(dict["noAd"].ToString()));
    }
}
