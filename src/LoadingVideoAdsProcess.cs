using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingVideoAdsProcess : MonoBehaviour
{

    public GameObject loading_result;
    public GameObject loading_ads;
    private static LoadingVideoAdsProcess _instance;

    /// <summary>
    /// Lazily creates the overlay from the SDK prefab and keeps it across scene loads, so
    /// CytarenSdk.Instance must exist on first access.
    /// </summary>
    public static LoadingVideoAdsProcess Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Instantiate(CytarenSdk.Instance.loadingAdPref);
                DontDestroyOnLoad(_instance);
            }
            return _instance;
        }
    }

    
    void OnEnable()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ResetLoadingHint()
    {
        loading_result.GetComponent<Text>().text = "The Video is Loading... \n Please Wait !";
    }

    public void DisableLoadingResult()
    {
        loading_ads.SetActive(false);
    }

    /// <summary>
    /// On success the hint text is left unchanged. The overlay shows for one second of scaled time,
    /// so a time scale of 0 keeps it visible.
    /// </summary>
    public void ProcessLoadingResult(bool _isFail, bool isCn = false)
    {
        if(_isFail)
        {
            loading_result.GetComponent<Text>().text = isCn?"视频加载失败!!":"Video Loading Fail !!";
        }
        loading_ads.SetActive(true);
        StartCoroutine(DisableLoadingAdsUI());
    }

    IEnumerator DisableLoadingAdsUI()
    {
        yield return new WaitForSeconds(1);
        loading_ads.SetActive(false);
    }
}  
