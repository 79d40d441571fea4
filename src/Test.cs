/*
 * Rewarded-video ad button. Start initialises the ad SDK, registers the callbacks and requests a
 * load, then keeps requesting every 3 seconds. A click plays an ad only when the SDK reports it
 * ready. The callbacks switch the button label between a play text and a no-ad text and request a
 * new ad after each close. They grant VIP time through VIPManage.AdsClose only for an ad watched
 * to its end.
 */
using Wind.Advertisements;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AOT;

/// <summary>
/// 媒体工具收益激励型（激励广告/插屏广告）视频广告Demo
/// </summary>
public class Test : MonoBehaviour
{
    private const string AdsID = "YOUR_PLACEMENT_ID";

    private Text m_Text;
    private Button m_Button;
    void Start()
    {
        // Looked up by scene path, so the button must sit at Canvas/Button with a child Text.
        m_Text = GameObject.Find("Canvas/Button/Text").GetComponent<Text>();
        m_Button = GameObject.Find("Canvas/Button").GetComponent<Button>();

        //申请权限
        Advertisement.RequestPermission();
        //初始化
        Advertisement.Init("YOUR_APP_ID", "YOUR_APP_KEY", false);


        //加载广告
        //开始广告加载
        WindRewardVideoAdvertisement.Instance().SetAdLoadSuccessListener(OnAdLoadSuccessCallback);
        // Listeners are set before LoadRequest so the outcome of the first request reaches them.
        WindRewardVideoAdvertisement.Instance().SetAdLoadFailedListener(OnAdErrorCallback);

        //广告开始请求展示
        WindRewardVideoAdvertisement.Instance().SetAdPlayListener(OnAdPlayStartCallback);
        //广告被点击
        WindRewardVideoAdvertisement.Instance().SetAdClickedListener(OnAdClickedCallback);
        //广告关闭
        WindRewardVideoAdvertisement.Instance().SetAdClosedListener(OnAdClosedCallback);
        //广告播放完成
        WindRewardVideoAdvertisement.Instance().SetAdVideoPlayEndListener(OnAdPlayEndCallback);
        //视频请求失败
        WindRewardVideoAdvertisement.Instance().SetAdPlayFailedListener(OnAdPlayErrorCallback);

        WindRewardVideoAdvertisement.Instance().LoadRequest(AdsID);

        m_Button.onClick.AddListener(buttonOnClick);
        StartCoroutine(AdsLoad());
    }

    //广告加载
    private IEnumerator AdsLoad()
    {
        yield return new WaitForSeconds(3f);
        //加载广告
        //开始广告加载
        WindRewardVideoAdvertisement.Instance().LoadRequest(AdsID);
        // Each run waits 3 seconds, requests a load and starts a new copy of itself, so requests
        // repeat until the object is disabled or destroyed.
        StartCoroutine(AdsLoad());
    }

    private void buttonOnClick()
    {
        // Without a loaded ad for the placement, the click does nothing.
        if (WindRewardVideoAdvertisement.Instance().Ready(AdsID))
        {
            WindRewardVideoAdvertisement.Instance().PlayAd(AdsID);
        }
    }

    //视频广告加载成功回调;(必须实现)
    [MonoPInvokeCallback(typeof(WindRewardVideoAdvertisement.OnAdLoadSuccess_Delegate))]
    void OnAdLoadSuccessCallback(string placementId)
    {
        Debug.Log("C# [OnAdLoadSuccessCallback:]" + placementId);
        m_Text.text = "播放广告";
    }

    //广告开始请求播放;
    [MonoPInvokeCallback(typeof(WindRewardVideoAdvertisement.OnAdPlay_Delegate))]
    void OnAdPlayStartCallback(string placementId)
    {
        Debug.Log("C# [OnAdPlayStartCallback:]" + placementId);
    }
    //视频播放失败回调;
    [MonoPInvokeCallback(typeof(WindRewardVideoAdvertisement.OnAdPlayFailed_Delegate))]
    void OnAdPlayErrorCallback(string placementId, Error error)
    {
        Debug.Log("C# [OnAdPlayErrorCallback:]" + placementId);
    }

    /// <summary>
    /// The attribute ties each method to the SDK delegate type so native code can call it in AOT
    /// builds.
    /// </summary>
    [MonoPInvokeCallback(typeof(WindRewardVideoAdvertisement.OnAdVideoPlayEnd_Delegate))]
    void OnAdPlayEndCallback(string placementId)
    {
        Debug.Log("C# [OnAdPlayEndCallback:]" + placementId);
    }

    [MonoPInvokeCallback(typeof(WindRewardVideoAdvertisement.OnAdClicked_Delegate))]
    void OnAdClickedCallback(string placementId)
    {
        Debug.Log("C# [OnAdClickedCallback:]" + placementId);

    }

    [MonoPInvokeCallback(typeof(WindRewardVideoAdvertisement.OnAdClosed_Delegate))]
    void OnAdClosedCallback(string placementId, RewardInfo info)
    {
        Debug.Log("C# [OnAdClosedCallback:]" + placementId + ", info = " + info);
        m_Text.text = "暂无广告";
        // A new ad is requested right after a close so the button can become ready again.
        WindRewardVideoAdvertisement.Instance().LoadRequest(AdsID);
        // Only an ad watched to its end grants VIP time.
        if (info.isComplete)
        {
            VIPManage.instance.AdsClose();
        }
    }

    //视频加载失败回调;
    [MonoPInvokeCallback(typeof(WindRewardVideoAdvertisement.OnAdLoadFailed_Delegate))]
    void OnAdErrorCallback(string placementId, Error error)
    {
        Debug.Log("C# [OnAdErrorCallback:]" + placementId + ", error = " + error);
        // Failure only resets the label; the coroutine's next request retries the load.
        m_Text.text = "暂无广告";
    }

}
