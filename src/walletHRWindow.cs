/*
 * Withdrawal tier window. Each enable runs switchData, which syncs the child rows with
 * braleTecCashVidoeConditionData: it reuses rows, creates missing ones from Prefabs/HrWalletItem
 * and hides extras, each filled by HrWalletItem.init. Post2UserCash, called from a row, checks the
 * local balance, builds a signed JSON request and posts it to "userCash". The response code
 * decides whether the tier advances and the list rebuilds, the server message shows, or the video
 * tips window opens with the server's counts.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;

public class walletHRWindow : MonoBehaviour {
    public Transform walletView_Contect;
	void Start () {
		
	}
	void Update () {

	}
    private void OnEnable()
    {
        switchData();
    }
    private void switchData()
    {
        //提现档位列表数量
        int nowCount = walletView_Contect.childCount;
        for (int i = 0; i < braleTecCashVidoeConditionData.cashListCount; i++)
        {
            if (i < nowCount)//如果列表中存在
            {
                walletView_Contect.GetChild(i).GetComponent<HrWalletItem>().init(braleTecCashVidoeConditionData.GetData(i));
                walletView_Contect.GetChild(i).gameObject.SetActive(true);
            }
            else//列表中不存在则新建
            {
                GameObject newItem = Instantiate(Resources.Load("Prefabs/HrWalletItem"), Vector3.zero, Quaternion.identity) as GameObject;
                newItem.transform.SetParent(walletView_Contect);
                newItem.transform.localPosition = Vector3.zero;
                newItem.transform.localScale = Vector3.one;
                newItem.GetComponent<HrWalletItem>().init(braleTecCashVidoeConditionData.GetData(i));
            }
        }
        //剩余列表中有东西，那么就隐藏掉
        for (int i = braleTecCashVidoeConditionData.cashListCount; i < nowCount; i++)
        {
            walletView_Contect.GetChild(i).gameObject.SetActive(false);
        }
    }
    //提现功能
    public void Post2UserCash(int goodsid, float tixianNum)
    {
        float cash = braleTecData.getCash();
        // This balance check runs on the client only, before any request is sent.
        if (tixianNum > cash)
        {
            MenuManager.Instance.ShowCommonNews("当前余额不足，无法提现");
            return;
        }
        //转换为分
        int tixianAmount = (int)System.Math.Round(tixianNum * 100);

        JsonObject post_json = new JsonObject();
        post_json.Add("openid", braleTecData.myUserInfo().openid);
        post_json.Add("game", braleTecCommonData.myPlatformData.game);
        post_json.Add("channel", "tt");
        post_json.Add("os", braleTecCommonData.myPlatformData.os);
        post_json.Add("amount", tixianAmount);
        post_json.Add("goods_id", goodsid.ToString());
        // The MD5 input lists amount, gameid, goods_id and openid in that fixed order, then
        // NetMgr.NetKey; the "game" field goes into it under the name gameid.
        string md5 = NetMgr.GetMD5("amount=" + post_json.GetInt("amount") + "&gameid=" + post_json.GetString("game") + "&goods_id=" + goodsid + "&openid=" + post_json.GetString("openid") + "&key=" + NetMgr.NetKey);
        post_json.Add("sign", md5);
        NetMgr.post("userCash", post_json.ToString(), delegate (string res)
        {
            // A null or empty response falls through to the generic failure message.
            if (res != null && res != "")
            {
                JsonObject obj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(res);
                if (obj.GetInt("code") == 0)
                {
                    // On success the tier advances and the list is rebuilt so the rows show their
                    // new state.
                    braleTecCashVidoeConditionData.SuccessTixian(goodsid);//跳转下一档
                    MenuManager.Instance.ShowCommonNews("提现成功！");
                    switchData();
                    return;
                }
                else if (obj.GetInt("code") == -14) //今天已提现
                {
                    // Already withdrawn today is handled as an advance plus ResetTodayPass, and
                    // the server's message is shown.
                    braleTecCashVidoeConditionData.SuccessTixian(goodsid);//跳转下一档
                    braleTecCashVidoeConditionData.ResetTodayPass();
                    switchData();
                    MenuManager.Instance.ShowCommonNews(obj.GetString("msg"));
                    return;
                }
                else if (obj.GetInt("code") == -15) //链接失效
                {
                    MenuManager.Instance.ShowCommonNews(obj.GetString("msg"));
                    return;
                }
                else if (obj.GetInt("code") == -19) //继续刷提现数据
                {
                    JsonObject data = obj.GetJsonObject("data");
                    int finish = data.GetInt("finish");
                    int need = data.GetInt("need");
                    // The server's finish count replaces the local video count before the tips
                    // window shows finish out of need.
                    braleTecCashVidoeConditionData.changeVideoAD(finish);
                    MenuManager.Instance.showWalletVideoTipsWindow(finish, need);
                    return;
                }
                else
                {
                    MenuManager.Instance.ShowCommonNews(obj.GetString("msg"));
                    return;
                }
            }
            MenuManager.Instance.ShowCommonNews("提现失败！");

        });
    }
}
