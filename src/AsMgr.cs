/*
 * Bridges the game to the Android activity. Each request method passes a method name and a string
 * argument through callAs to the activity object fetched in Awake, and public string-taking
 * handlers store or act on the results. Awake stores the singleton, keeps the object across scenes
 * and at once requests SDK setup, notification status and version. Rewarded and window videos keep
 * their completion callbacks in fields until a result handler fires and clears them. Each
 * completed view feeds the daily task count, the cash-out video count and a server report. A
 * one-second cooldown in waitTime_ad, counted down in Update, throttles rewarded video requests.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using System.Text;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using SimpleJson;
using UnityEngine.UI;



/// <summary>
/// Serializable with public fields so that JsonUtility.ToJson in statisticalYMEvents writes both
/// evenid and value as JSON keys.
/// </summary>
[Serializable]
class UmData
{
    public string evenid = "";
    public string value = "";
}

public class AsMgr : MonoBehaviour
{
    public static AsMgr ins;

    /// <summary>
    /// Current Android activity taken from UnityPlayer, set once in Awake and used by every callAs.
    /// </summary>
    AndroidJavaObject _ajc;

    /// <summary>
    /// _videoCB and _videoCB_Fail hold the success and failure callbacks of the latest showVideoAd;
    /// each is invoked at most once per stored value and then cleared.
    /// </summary>
    private CallBack _videoCB;
    private CallBack _videoCB_Fail;

    /// <summary>
    /// Close callback for the window ad; windowVideoClose runs it once and clears it.
    /// </summary>
    private CallBack _windowVideoCB_close;

    /// <summary>
    /// Seconds left before another rewarded video may be requested; showVideoAd sets it to 1 and
    /// Update counts it down to 0.
    /// </summary>
    private float waitTime_ad = 0f;


    private void Awake()
    {
        ins = this;

        // Kept across scene loads so the singleton in ins stays valid.
        DontDestroyOnLoad(gameObject);

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");

        initPlatformSDK();

        isEnabledNotice();

        initVersion();

        Debug.Log("##ASMGR__" + _ajc);
    }

    void Start()
    {
        
    }
    void Update()
    {
        if (waitTime_ad > 0)
        {
            // Frame time is subtracted and the result clamped at zero; for example 1 second
            // reaches 0 after about 60 frames at 60 fps.
            waitTime_ad = waitTime_ad - Time.deltaTime;
            if(waitTime_ad <= 0)
            {
                waitTime_ad = 0;
            }
        }
    }
    /// <summary>
    /// Single gate for all native calls. When either the white-bag flag or the check flag is set,
    /// the call is dropped silently, so any result handler that depends on it never runs.
    /// </summary>
    void callAs(string asCall, string res)
    {
        if(braleTecCommonData.isBraletec_WhiteBag)
        {
            return;
        }
        if(braleTecCommonData.isBraletecCheck)
        {
            return;
        }
        _ajc.Call(asCall, res);
    }


    public void initPlatformSDK()
    {
        callAs("initPlatformSDK", "");
    }
    /// <summary>
    /// An empty result leaves myPlatformData unchanged. Otherwise game, channel and os are read
    /// from the JSON into a new object that replaces it, and Post2actionVideo later reads game and
    /// os from it.
    /// </summary>
    public void PlatformSDK_CallBack(string result)
    {
        if(result != "")
        {
            PlatformData newData = new PlatformData();
            var jsonObject = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(result);
            newData.game = jsonObject.GetString("game");
            newData.channel = jsonObject.GetString("channel");
            newData.os = jsonObject.GetInt("os");
            braleTecCommonData.myPlatformData = newData;
        }
    }



    public void OnWX_login()
    {
        callAs("wxLogin", "");
    }
    /// <summary>
    /// Only code 0 with a data.user_info object saves the user and reports success. Code 0 without
    /// user_info shows nothing, and an empty string or any other code shows the failure notice.
    /// </summary>
    public void LoginCallBack(string result)
    {
        if(result == "")
        {
            loading._Ins.ShowCommonNews("登陆失败，请重新登陆");
            return;
        }
        var jsonObject = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(result);
        if(jsonObject !=null && jsonObject.GetInt("code") == 0)
        {
            var JObj = jsonObject.GetJsonObject("data");
            if(JObj.ContainsKey("user_info"))
            {
                var userObj = JObj.GetJsonObject("user_info");
                braleTecData.saveUserInfo(new UserInfo () {openid = userObj.GetString("openid") , inviteCode = userObj.GetString("invite_code"),headImgUrl = userObj.GetString("headurl"),nickName = userObj.GetString("nickname")});
                loading._Ins.ShowCommonNews("授权成功");
                loading._Ins.AuthorizationSuccess();
            }
        }else{
            loading._Ins.ShowCommonNews("登陆失败，请重新登陆");
        }
    }

    public void shareToWx()
    {
        // Passes the invite code from the saved user info as the share argument.
        callAs("shareToWx", braleTecData.myUserInfo().inviteCode);
    }

    public void gamePush(string data)
    {
        callAs("gamePush", data);
    }
    
    public void startSearchPNAMEIntent()
    {
        callAs("startSearchPNAMEIntent", "0");
    }
    public void sendEmail()
    {
        callAs("sendEmail", "0");
    }



    //友盟事件统计
    public void statisticalYMEvents(string evenid,string value = "1")//ymData
    {
        // For example evenid video_all_click with the default value becomes a JSON object with
        // evenid and value "1", sent as one string.
        var ymData = new UmData(){ evenid = evenid , value = value};
        string res = JsonUtility.ToJson(ymData);
        callAs("statisticalYMEvents", res);
    }



    //文案：前厅插屏
    public void showInterstitialAd()
    {
        callAs("showInterstitialAd", "demo");
    }
    public void showInterstitialAdWaitTime(float time = 0.001f)
    {
        // Both are invoked by name after the same delay, so the interstitial shows and the bottom
        // banner hides together, just after the current call returns.
        this.Invoke("showInterstitialAd", time);
        this.Invoke("hideBannerAd", time);
    }
    public void showWindowAD(CallBack cb = null)
    {
        // Overwrites any pending close callback; passing null clears it.
        _windowVideoCB_close = cb;
        callAs("showWindowAD", "");
    }
    public void windowVideoClose(string content)
    {
        // Each window video close counts toward the daily task tally and the cash-out video count,
        // and reports type 2 to the server. The stored callback then runs once and is cleared.
        braleTecData.ADD_EveryDay_VideoAD();//任务中的累计看视频
        braleTecCashVidoeConditionData.AddVideoCount();//提现视频挂中的看视频
        NetMgr.Post2actionVideo (2);//金币值转换计数
        if (_windowVideoCB_close != null)
        {
            _windowVideoCB_close();
            _windowVideoCB_close = null;
        }
    }






    //文案：底部banner
    public void showBannerAd()
    {
        // isCloseAD only blocks showing the banner; hideBannerAd always forwards its call.
        if(braleTecCommonData.isCloseAD)
        {
            return;
        }
        callAs("showNativeAd", "demo");
    }
    public void hideBannerAd()
    {
        callAs("hideNativeAd", "demo");
    }

    public void showSplashAd()
    {
        callAs("showSplashAd", "demo");
    }


    //文案：激励视频
    public void showVideoAd(CallBack cb,CallBack fcb=null)
    {
        // Callbacks are stored before any check, so an early return for no network leaves them
        // pending for the next result handler.
        _videoCB = cb;
        _videoCB_Fail = fcb;
        if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("当前没有网络！");
            MenuManager.Instance.ShowCommonNews("网络连接失败，请检测网络设置");
            return;
        }
        // In full-video mode, or for any video id other than 1, this opens the window ad without a
        // close callback. It then grants the reward at once through videoCallBack, skipping the
        // cooldown and the native rewarded video.
        if(braleTecCommonData.isShowFullVideo || BraleTecADData.showVideoID() != 1)
        {
            showWindowAD (null);
            this._videoCB = cb;
            AsMgr.ins.videoCallBack ("0");
            return;
        }
        if (waitTime_ad > 0)
        {
            // Remaining time is rounded up; for example 0.4 s left shows 1 s.
            MenuManager.Instance.ShowCommonNews("视频准备中，请等待 "+ Mathf.CeilToInt(waitTime_ad) + "s");
            return;
        }
        // The cooldown starts only after a request passes the earlier checks.
        waitTime_ad = 1f;//1秒视频间隔
        if (braleTecCommonData.isBraletecCheck)
        {
            // In check mode callAs would drop the request, so the reward is granted directly.
            AsMgr.ins.videoCallBack ("0");
            return;
        }

        // Click events and the tracking event go out before the native show request, using the
        // current video_Type labels.
        statisticalYMEvents ("video_all_click" , braleTecCommonData.video_Type);
        statisticalYMEvents ("video_all_click_cn" , braleTecCommonData.video_Type_cn);
        setTrackingEvent (braleTecCommonData.video_Type);

        callAs("showVideoAd", "0");
    }

    public void videoCallBack(string content)
    {
        // Success path: reports the success events, raises the daily and cash-out video counts and
        // reports type 1 to the server. It then runs the stored success callback once; the failure
        // callback is left in place.
        statisticalYMEvents ("video_all_success" , braleTecCommonData.video_Type);
        statisticalYMEvents ("video_all_success_cn" , braleTecCommonData.video_Type_cn);

        braleTecData.ADD_EveryDay_VideoAD();//任务中的累计看视频
        braleTecCashVidoeConditionData.AddVideoCount();//提现视频挂中的看视频
        NetMgr.Post2actionVideo (1);
        if (_videoCB != null)
        {
            _videoCB();
            _videoCB = null;
        }
    }
    

    public void videoFailCallBack(string content)
    {
        // The success callback stays stored after a failure and fires if a later success result
        // arrives before the next showVideoAd overwrites it.
        MenuManager.Instance.ShowCommonNews("广告获取失败，请稍后再试");
        if (_videoCB_Fail != null)
        {
            _videoCB_Fail();
            _videoCB_Fail = null;
        }
    }
    //开启通知栏权限
    public void openNotice()
    {
        callAs("openNotice", "0");
    }
    public void isEnabledNotice()
    {
        callAs("isEnabledNotice", "0");
    }

    public void isEnabledNoticeCallBack(string content)
    {//1开启了权限 0没有开启权限
        // Only the exact string "0" means disabled; any other content, including an empty string,
        // sets isOpenNotice to true.
        if(content == "0")
        {
            braleTecCommonData.isOpenNotice = false;
        }else
        {
            braleTecCommonData.isOpenNotice = true;
        }
    }

    void initVersion()
    {
        callAs ("initVersion", "0");
    }
    public void initVersionCallBack(string content)
    {
        // Stores the raw string without parsing it.
        braleTecCommonData.verson = content;
    }

    public void UploadforNewplay()
    {//用户行为数据上传
        callAs ("UploadforNewplay", "0");
    }
    public void setTrackingRegisterWithAccountID()
    {//行为追踪：注册阶段上报
        callAs ("setTrackingRegisterWithAccountID", "0");
    }

    public void setTrackingEvent(string args)//事件统计：广告内事件上报
    {//数据上报
        // Known labels map to fixed event names; any other label is forwarded unchanged.
        string asArgs = args;
        switch (args)
        {
        case "bushu":asArgs = "event_1";break;
        case "item1":asArgs = "event_2";break;
        case "item2":asArgs = "event_3";break;
        case "finishhongbao":asArgs = "event_4";break;
        case "good":asArgs = "event_5";break;
        case "perfect":asArgs = "event_6";break;
        case "qiandao":asArgs = "event_7";break;
        case "lianxu_qiandao":asArgs = "event_8";break;
        case "LinHongBao":asArgs = "event_9";break;
        case "qianbao_fanbei":asArgs = "event_10";break;
        case "qianbao_shipinquqian":asArgs = "event_11";break;
        case "qipao":asArgs = "event_12";break;
        }
        callAs ("setTrackingEvent", asArgs);
    }

}
