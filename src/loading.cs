/*
 * Runs the startup screen. Start shows a splash ad and loads saved user data and the JSON tables;
 * GoToMap then reports analytics, requests the server game settings and loads the game scene in
 * the background with activation held back. When loading reaches Unity's 0.9 hold point the bar
 * fills. A logged-in player enters the scene at once; otherwise the authorization UI is shown, and
 * AuthorizationSuccess releases the scene. The settings reply configures ad pacing and cash
 * conditions; the new-player date comes from the server timestamp, or from the device clock in
 * local mode or on failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SimpleJson;

public class loading : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the latest instance so other code can reach this screen.
    /// </summary>
    public static loading _Ins;
    private AsyncOperation asyncOperation;
	public GameObject progressBackground;
    public Image progress;
    public GameObject Authorization;//登录
    public GameObject btnAgreement;
    public GameObject agreementWindow;//协议弹板
    public Transform agreementContent;
    private void Awake()
    {
        _Ins = this;
    }
    // Use this for initialization
    void Start()
    {
        if(AsMgr.ins)
        {
            AsMgr.ins.showSplashAd();
        }
        // Saved data and tables load before GoToMap, so its getNewPlayerGuide checks see restored
        // values.
        braleTecData.loading_UserData();
        Sy_JsonData.loading_jsonData();
        Sy_WorkJsonData.loading_jsonData();

        GoToMap();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GoToMap()
    {
		progressBackground.SetActive (true);
        agreementWindow.SetActive(false);
        Authorization.SetActive(false);
        btnAgreement.SetActive(false);
        if (AsMgr.ins)
        {
            AsMgr.ins.statisticalYMEvents("loading_start", "1");
            if (braleTecData.getNewPlayerGuide() == 0)
            {
                AsMgr.ins.statisticalYMEvents("new_loading_start", "1");
            }

            // Post_gameSetting and the local date check run only when AsMgr.ins exists; the scene
            // load below starts either way.
            Post_gameSetting();

            //如果是本地保存，直接读取
            if (braleTecCommonData.isLocal)
            {
                // In local mode the device date is used right away, and the server reply later
                // skips its own timestamp handling.
                System_gameSetting();
            }
            
        }
        progress.fillAmount = 0;
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        asyncOperation = SceneManager.LoadSceneAsync("game");
        // With activation disabled, Unity stops progress at 0.9 and isDone stays false, so the
        // loop ends on the 0.9 test. The bar shows progress plus 0.1, which reaches 1.0 at that
        // point.
        asyncOperation.allowSceneActivation = false;
        while (!asyncOperation.isDone && asyncOperation.progress < 0.90f)
        {
            progress.fillAmount = asyncOperation.progress + 0.1f;
            yield return null;
        }
        progress.fillAmount = 1;
        yield return new WaitForSeconds(0.1f);
        
        if (AsMgr.ins)
        {
            AsMgr.ins.statisticalYMEvents("loading_end", "1");
            if (braleTecData.getNewPlayerGuide() == 0)
            {
                AsMgr.ins.statisticalYMEvents("new_loading_end", "1");
            }
        }
        
       
        progressBackground.SetActive(false);
        // The scene stays loaded but inactive until AuthorizationSuccess sets
        // allowSceneActivation.
        if (!braleTecData.checkHaveLogin())
        {
            Authorization.SetActive(true);
            btnAgreement.SetActive(true);
        }
        else
        {
            asyncOperation.allowSceneActivation = true;
        }
    }

    void System_gameSetting()
    {

        // The seconds elapsed since the local-time epoch are added back onto that same epoch,
        // giving the current local date as a culture-formatted short date string.
        System.DateTime timeStamp = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); //得到1970年的时间戳
        System.DateTime nowTime = System.DateTime.Now;
        long longTime = (long)(nowTime - timeStamp).TotalSeconds; // 相差秒数
        System.DateTime dt_2 = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        string newdate = dt_2.AddSeconds(longTime).ToShortDateString();
        if (braleTecData.getNewPlayerGuide() == 0)
        {
            // The date is recorded only while getNewPlayerGuide returns 0.
            braleTecCommonData.WriteSetData(newdate);
        }

        if (braleTecCommonData.isNewplayerUpload(newdate))
        {
            AsMgr.ins.UploadforNewplay();
        }
    }

    public void onAuthorization()
    {
        AsMgr.ins.OnWX_login();
    }

    //弹出通用提示气泡
    public void ShowCommonNews(string news)
    {
        int childCount = transform.childCount;
        bool isHaveInstance = false;
        // The first inactive child is reused as a tip, and a new prefab instance is made only when
        // every child is active. The pool therefore grows to the largest number of tips open at
        // once.
        for (int i = 0; i < childCount; i++)
        {
            if (!transform.GetChild(i).gameObject.activeSelf)
            {
                
                transform.GetChild(i).gameObject.SetActive(true);
                transform.GetChild(i).GetComponent<commonTips>().showNews(news);
                isHaveInstance = true;
                break;
            }
        }

        if (isHaveInstance)
        {
            return;
        }

        GameObject text = (GameObject)Instantiate(Resources.Load("Prefabs/commonTipsItem"), Vector3.zero, Quaternion.identity);
        text.transform.SetParent(transform);
        text.transform.localPosition = Vector3.zero;
        text.transform.localScale = Vector3.one;
        text.GetComponent<commonTips>().showNews(news);
    }

    //登录授权成功
    public void AuthorizationSuccess()
    {
        if (AsMgr.ins)
        {
            //上传新的一天
            AsMgr.ins.UploadforNewplay();
            AsMgr.ins.setTrackingRegisterWithAccountID();
        }

        // loadScene must have started first, since asyncOperation is assigned there.
        asyncOperation.allowSceneActivation = true;
    }

    void Post_gameSetting()
    {

        JsonObject data = new JsonObject();
        data.Add("game", "kxpplhr");
        data.Add("os", 0);
        data.Add("channel", "tt");

        // The reply arrives later through the callback. The failure callback, and any non-zero
        // code, fall back to the device clock through System_gameSetting.
        NetMgr.post("gameSetting", data.ToString(), res =>
        {
            if (res != null && res != "")
            {
                JsonObject statusObject = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(res);
                if (statusObject.GetInt("code") == 0)
                {
                    JsonObject jsonObject = statusObject.GetJsonObject("data");
                    Debug.Log("@__kxpplhr__" + jsonObject.ToString());

                    if (jsonObject.ContainsKey("game_setting"))
                    {
                        JsonObject game_setting = jsonObject.GetJsonObject("game_setting");
                        BraleTecADData.initForNet(game_setting);

                        if (game_setting.ContainsKey("interstitial_open_delay_time"))
                        {
                            braleTecCommonData.interstitialOpenDelayTime = game_setting.GetFloat("interstitial_open_delay_time");
                        }

                        //提现条件数据
                        if (game_setting.ContainsKey("cash_condition_2"))
                        {
                            List<CashVidoeConditionData> cashVidoeConditionDataList = new List<CashVidoeConditionData>();
                            foreach (var item in game_setting.GetJsonArray("cash_condition_2"))
                            {
                                JsonObject jsonItem = item as JsonObject;
                                CashVidoeConditionData cashVidoeConditionData = new CashVidoeConditionData();
                                cashVidoeConditionData.id = jsonItem.GetInt("id");
                                cashVidoeConditionData.level = jsonItem.GetInt("level");
                                cashVidoeConditionData.money = jsonItem.GetFloat("money");
                                cashVidoeConditionData.video = jsonItem.GetInt("video");
                                cashVidoeConditionData.pass = jsonItem.GetInt("pass");
                                cashVidoeConditionData.goods_id = jsonItem.GetInt("goods_id");
                                cashVidoeConditionDataList.Add(cashVidoeConditionData);
                            }
                            braleTecCashVidoeConditionData.initForNet(cashVidoeConditionDataList);
                        }

                        // Server time is used only outside local mode, because local mode already
                        // took the device date in GoToMap.
                        if (!braleTecCommonData.isLocal)
                        {
                            if (jsonObject.ContainsKey("timestemp"))
                            {
                                // The server timestamp is in milliseconds; dividing by 1000 gives
                                // seconds since the epoch.
                                long longTime = Mathf.FloorToInt(jsonObject.GetLong("timestemp") / 1000);
                                System.DateTime dt_2 = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                                string newdate = dt_2.AddSeconds(longTime).ToShortDateString();
                                if (braleTecData.getNewPlayerGuide() == 0)
                                {
                                    braleTecCommonData.WriteSetData(newdate);
                                }

                                if (braleTecCommonData.isNewplayerUpload(newdate))
                                {
                                    AsMgr.ins.UploadforNewplay();
                                }
                            }
                        }
                    }
                }
                else
                {
                    System_gameSetting();
                }
            }
        }, () =>
        {
            System_gameSetting();
        });
    }

    public void OpenAgreementWindow()
    {
        agreementWindow.SetActive(true);
        // Resets the content position to zero each time the window opens.
        agreementContent.transform.localPosition = Vector3.zero;
    }

    public void CloseAgreementWindow()
    {
        agreementWindow.SetActive(false);
    }
}
