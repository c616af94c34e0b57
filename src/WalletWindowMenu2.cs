/*
 * Runs a second withdrawal panel with three button groups, sign-in, basic and work, numbered as
 * one continuous id range. Sign-in buttons come first, basic buttons follow and work buttons come
 * last. btnSwitchData maps an id back to its group and amount, and updateData refreshes two
 * balance labels and every button's highlight. btnTixianEvent requires login, reports a click
 * event and runs startTixian, which applies each group's rules. Only sign-in ids and the first
 * work id reach Post_Tixian, which sends a signed userCash request and handles its result codes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WalletWindowMenu2 : MonoBehaviour
{
    [Header("签到提现")]
    public List<float> Signin_TixianCash = new List<float>();
    public List<Button> Signin_TixianButtons = new List<Button>();
    [Header("基础钱包（完成7天签到）提现")]
    public List<float> Basic_TixianCash = new List<float>();
    public List<Button> Basic_TixianButtons = new List<Button>();

    [Header("打工设定部分")]
    public List<float> Work_TixianCash = new List<float>();
    public List<Button> Work_TixianButtons = new List<Button>();


    //=========外放变量
    private int id = 4;
    /// <summary>
    /// Amount of the current selection; only btnSwitchData sets it.
    /// </summary>
    private float cashMoney;

    //==========数据插座
    public Text lbCash;
    /// <summary>
    /// Shows the balance with two decimals after a prefix, beside the value formatted through
    /// powerUp_Cash in lbCash.
    /// </summary>
    public Text lbCash2;

    void Awake ()
    {
        for (int i=0;i<Signin_TixianButtons.Count;i++)
        {
            Signin_TixianButtons[i].GetComponent<WalletWindow_TixianButton>().Init((int btnID)=> {
                btnSwitchData(btnID);
            }, i, Signin_TixianCash[i]);
        }

        for (int i = 0; i < Basic_TixianButtons.Count; i++)
        {
            // Basic ids start after the sign-in group. Example: with 3 sign-in buttons, basic
            // button 0 gets id 3 and basic button 1 gets id 4.
            int num = i + Signin_TixianButtons.Count;
            Basic_TixianButtons[i].GetComponent<WalletWindow_TixianButton>().Init((int btnID) => {
                btnSwitchData(btnID);
            }, num, Basic_TixianCash[i]);
        }


        for (int i = 0; i < Work_TixianButtons.Count; i++)
        {
            // Work ids start after both earlier groups. Example: with 3 sign-in and 2 basic
            // buttons, work button 0 gets id 5.
            int num = i + Signin_TixianButtons.Count+ Basic_TixianButtons.Count;
            Work_TixianButtons[i].GetComponent<WalletWindow_TixianButton>().Init((int btnID) => {
                btnSwitchData(btnID);
            }, num, Work_TixianCash[i]);
        }

    }

    // Start is called before the first frame update
    void Start()
    {
    }


    void OnEnable()
    {
        // Selects the first of ids 0 to 6 that has no recorded withdrawal, or 0 when all seven are
        // recorded. Example: if ids 0 and 1 are done, id becomes 2.
        id = 0;
        for (int i = 0; i < 7; i++)
        {
            if (braleTecTixianData.getMyTixianData(i) == 0)
            {
                id = i;
                break;
            }
        }
        Debug.Log("@__id__"+ id);
        btnSwitchData(id);
    }

    public void btnHideQuickItem()
    {
        for (int i = 0; i < Basic_TixianButtons.Count; i++)
        {
            Transform itemQuick = Basic_TixianButtons[i].transform.Find("ButtonTips");
            if (itemQuick != null)
            {
                itemQuick.gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < Work_TixianButtons.Count; i++)
        {
            Transform itemQuick = Work_TixianButtons[i].transform.Find("ButtonTips");
            if (itemQuick != null)
            {
                itemQuick.gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < Signin_TixianButtons.Count; i++)
        {
            Transform itemQuick = Signin_TixianButtons[i].transform.Find("ButtonTips");
            if (itemQuick != null)
            {
                itemQuick.gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void btnSwitchData(int btnID)
    {

        id = btnID;
        // The id is matched against cumulative group sizes, and anything past the sign-in and
        // basic groups falls to the work group. Example: with 3 sign-in and 2 basic buttons, id 4
        // maps to Basic_TixianCash[1] and id 6 to Work_TixianCash[1].
        if (id < Signin_TixianButtons.Count)
        {
            cashMoney = Signin_TixianCash[id];
        }
        else if (id < (Signin_TixianButtons.Count + Basic_TixianButtons.Count))
        {
            int num = id - Signin_TixianButtons.Count;
            cashMoney = Basic_TixianCash[num];
        }
        else
        {
            int num = id- Signin_TixianButtons.Count - Basic_TixianButtons.Count;
            cashMoney = Work_TixianCash[num];
        }
        updateData();
    }

    private void updateData()
    {
        lbCash.text = braleTecData.powerUp_Cash(braleTecData.getCash());
        lbCash2.text = "≈" + braleTecData.getCash().ToString("0.00");

        

        // Every button redraws against the same id, so at most one button, the selected one not
        // yet withdrawn, is highlighted.
        for (int i = 0; i < Signin_TixianButtons.Count; i++)
        {
            
            Signin_TixianButtons[i].GetComponent<WalletWindow_TixianButton>().UpdateBtn(id);
        }



        for (int i = 0; i < Basic_TixianButtons.Count; i++)
        {

            Basic_TixianButtons[i].GetComponent<WalletWindow_TixianButton>().UpdateBtn(id);
        }

        for (int i = 0; i < Work_TixianButtons.Count; i++)
        {
            Work_TixianButtons[i].GetComponent<WalletWindow_TixianButton>().UpdateBtn(id);
        }

    }

    public void OpenWalletDataListWindow()
    {
        MenuManager.Instance.walletDataWindow.SetActive(true);
    }

    public void OpenWalletExplainWindow()
    {
        MenuManager.Instance.walletExplainWindow.SetActive(true);
    }

    public void btnTixianEvent()
    {

        


        // Without login the authorization window opens and nothing is reported or checked.
        if (braleTecData.checkHaveLogin() == false)
        {
            MenuManager.Instance.authorizationWindow.SetActive(true);
            return;
        }

        //测试埋点
        SetYm();
        startTixian();
    }

    /// <summary>
    /// Reports a click event only for ids 0, 1, 2, 6, 7 and 8, and only when AsMgr.ins is set;
    /// other ids report nothing.
    /// </summary>
    void SetYm()
    {
        if (id == 0)
        {
            if (AsMgr.ins)
            {
                AsMgr.ins.statisticalYMEvents("daka_ciri_30tixian_click", "1");
                return;
            }
        }
        else if (id == 1)
        {
            if (AsMgr.ins)
            {
                AsMgr.ins.statisticalYMEvents("daka_50tixian_click", "1");
                return;
            }

        }
        else if (id == 2)
        {
            if (AsMgr.ins)
            {
                AsMgr.ins.statisticalYMEvents("daka_1500tixian_click", "1");
                return;
            }

        }
        else if (id == 6)
        {
            if (AsMgr.ins)
            {
                AsMgr.ins.statisticalYMEvents("tixian_20000", "1");
                return;
            }

        }
        else if (id == 7)
        {
            if (AsMgr.ins)
            {
                AsMgr.ins.statisticalYMEvents("tixian_50000", "1");
                return;
            }

        }
        else if (id == 8)
        {
            if (AsMgr.ins)
            {
                AsMgr.ins.statisticalYMEvents("tixian_100000", "1");
                return;
            }

        }
    }

    void startTixian()
    {
        float myCash = braleTecData.getCash();
        float tixianNum = cashMoney;
        // Re-running the selection refreshes the labels. tixianNum was read just before, and for
        // an unchanged id cashMoney keeps the same value.
        btnSwitchData(id);
        Debug.Log("@@______test__tixian_id_"+id+"_"+ Basic_TixianButtons.Count + ")");
        if (tixianNum > myCash)
        {
            MenuManager.Instance.ShowCommonNews("当前余额不足，无法提现");
            return;
        }

        // A sign-in id needs three things: every earlier withdrawal recorded, the rule level below
        // showLevel, and at least the rule's sign days. Passing all three falls through to
        // Post_Tixian.
        if (id < Signin_TixianButtons.Count)
        {

            if (isCompleteTixian(id) == false)
            {
                return;
            }

            // Rule records are fetched by id + 1, so id 0 uses rule 1.
            CashRuleData ruleData = braleTecCashRuleData.GetData(id + 1);
            Debug.Log("@@______test__tixian_id_" + id +"("+ ruleData.level+"/"+ ruleData.sign_day + ")");

            // Example: a rule level of 5 passes only when showLevel is at least 6.
            if (ruleData.level > (braleTecData.showLevel - 1))
            {
                MenuManager.Instance.ShowCommonNews("需通关第" + ruleData.level + "关");
                return;
            }

            if (braleTecData.getMissonDay() < ruleData.sign_day)
            {
                MenuManager.Instance.ShowCommonNews("需登录" + ruleData.sign_day + "天");
                return;
            }
        }
        else if (id < (Signin_TixianButtons.Count + Basic_TixianButtons.Count))
        {

            // Basic ids count today as signed when isPass is non-zero; example: signinDay 6 with
            // isPass 1 gives 7 and passes. Even after passing, these ids only show a request
            // message and never post.
            if (isCompleteTixian(Basic_TixianButtons.Count) == false)
            {
                return;
            }

            int signDay = braleTecData.mySigninData().signinDay;
            if (braleTecData.mySigninData().isPass != 0)
            {
                signDay = signDay+1;
            }
            if (signDay < 7)
            {
                MenuManager.Instance.ShowCommonNews("需要完成7天签到（当前第"+signDay+"天）");
                return;
            }
            MenuManager.Instance.ShowCommonNews("提现请求已申请！");
            return;
        }
        else
        {
            // The first work id checks only the wallet level from its ButtonTips child and then
            // posts. Later work ids also need 7 sign-in days and, like basic ids, only show a
            // request message.
            if (id == (Signin_TixianButtons.Count + Basic_TixianButtons.Count))
            {
                int num = id - Signin_TixianButtons.Count - Basic_TixianButtons.Count;
                int myLv = Work_TixianButtons[num].transform.Find("ButtonTips").GetComponent<wallet_ItemHr>().workLevel;
                if (BraleTecWorkData.getLevel() < myLv)
                {
                    MenuManager.Instance.ShowCommonNews("需要钱包"+ myLv + "级（当前" + BraleTecWorkData.getLevel() + "级）");
                    return;
                }
            }
            else
            {
                Debug.Log("@?????");
                int num = id - Signin_TixianButtons.Count - Basic_TixianButtons.Count;
                int myLv = Work_TixianButtons[num].transform.Find("ButtonTips").GetComponent<wallet_ItemHr>().workLevel;
                if (BraleTecWorkData.getLevel() < myLv)
                {
                    MenuManager.Instance.ShowCommonNews("需要钱包" + myLv + "级（当前" + BraleTecWorkData.getLevel() + "级）");
                    return;
                }

                int signDay = braleTecData.mySigninData().signinDay;
                // Here a day is subtracted when isPass is 0. Example: signinDay 7 with isPass 0
                // gives 6 and is refused. A result of 0 or less shows the not-signed message
                // instead of the day count.
                if (braleTecData.mySigninData().isPass == 0)
                {
                    signDay = signDay-1;
                }
                if (signDay < 7)
                {
                    if(signDay > 0)
                    {
                        MenuManager.Instance.ShowCommonNews("需要完成7天签到（当前第" + signDay + "天）");

                    }
                    else { MenuManager.Instance.ShowCommonNews("尚未签到！"); }
                    return;
                }
                MenuManager.Instance.ShowCommonNews("提现请求已申请！");
                return;
            }

        }

        Post_Tixian(tixianNum);
        return;
    }


    /// <summary>
    /// Returns true when withdrawals 0 to id - 1 are all recorded as non-zero. At the first missing
    /// one it shows that index's prompt and returns false. An id of 0 checks nothing and returns
    /// true. Indexes 5 and up share one prompt.
    /// </summary>
    bool isCompleteTixian(int id)
    {
        bool isResult = true;
        for (int i = 0; i < id; i++)
        {
            isResult = braleTecTixianData.getMyTixianData(i) != 0;
            if (isResult == false)
            {
                switch (i)
                {
                    case 0:
                        {
                            MenuManager.Instance.ShowCommonNews("提现新人专享0.3元后，可提现。");
                            break;
                        }
                    case 1:
                        {
                            MenuManager.Instance.ShowCommonNews("提现新人专享0.3元后，可提现。");
                            break;
                        }
                    case 2:
                        {
                            MenuManager.Instance.ShowCommonNews("提现新人专享0.5元后，可提现。");
                            break;
                        }
                    case 3:
                        {
                            MenuManager.Instance.ShowCommonNews("提现新人专享1元后，可提现。");
                            break;
                        }
                    case 4:
                        {
                            MenuManager.Instance.ShowCommonNews("提现新人专享2元后，可提现。");
                            break;
                        }
                    case 5:
                        {
                            MenuManager.Instance.ShowCommonNews("提现新人专享15元后，可提现。");
                            break;
                        }
                    default:
                        {
                            MenuManager.Instance.ShowCommonNews("提现新人专享15元后，可提现。");
                            break;
                        }
                }
                break;
            }
        }
        return isResult;

    }

    void Post_Tixian(float tixianNum)
    {
        // The amount is sent in hundredths and rounded: 15 becomes 1500.
        int money = (int)Math.Round(tixianNum * 100f);
        SimpleJson.JsonObject dic = new SimpleJson.JsonObject();

        dic.Add("openid", braleTecData.myUserInfo().openid);
        dic.Add("game", braleTecCommonData.myPlatformData.game);
        dic.Add("channel", "tt");
        dic.Add("os", braleTecCommonData.myPlatformData.os);
        dic.Add("amount", money);
        // goods_id is 0 for every id except the first work id. That id sends 53001 and reports its
        // own click event.
        int goodID = 0;
        if(id == (Signin_TixianButtons.Count+Basic_TixianButtons.Count))
        {
            goodID = 53001;
            if (AsMgr.ins)
            {
                AsMgr.ins.statisticalYMEvents("qianbao_300_click", "1");
            }
        }

        string goodIDStr = goodID.ToString();
        dic.Add("goods_id", goodIDStr);
        // goods_id is sent in the body and also signed, placed between gameid and openid. The key
        // comes from NetMgr.NetKey.
        string signStr = NetMgr.GetMD5("amount=" + dic.GetInt("amount") + "&gameid=" + dic.GetString("game") 
            + "&goods_id="+goodIDStr+"&openid=" + dic.GetString("openid") + "&key=" + NetMgr.NetKey);
        dic.Add("sign", signStr);
        // The callback reads the id field when the response arrives, while tixianNum was fixed
        // when the request was sent.
        NetMgr.post("userCash", dic.ToString(), (res) =>
        {
            if (res != null && res != "")
            {
                SimpleJson.JsonObject resJson = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(res);
                Debug.Log("##>>>>>>>[userCash_code]:"+ resJson.GetInt("code") + " msg "+ resJson.GetString("msg"));
                // Code 0 adds a negative wallet entry and marks the id done; this file does not
                // change the local balance. Code -14 also marks the id done and shows the server
                // message, and -15 only shows the message. Code -19 passes data.finish and
                // data.need to the video tips window after updating the ad count.
                if (resJson.GetInt("code") == 0)
                {
                    if (id == (Signin_TixianButtons.Count + Basic_TixianButtons.Count))
                    {
                        if (AsMgr.ins)
                        {
                            AsMgr.ins.statisticalYMEvents("qianbao_300_success", "1");
                        }

                    }


                    MenuManager.Instance.ShowCommonNews("提现成功");
                    walletData newWalletData = new walletData();
                    newWalletData.type = "提现";
                    newWalletData.cashNum = -tixianNum;
                    DateTime dateTime = DateTime.Now;
                    dateTime = dateTime.ToLocalTime();
                    newWalletData.DataTime = dateTime.ToString();
                    braleTecWalletData.addWalletData(newWalletData);
                    braleTecTixianData.TixianComPlete(id);
                    updateData();
                }
                else if (resJson.GetInt("code") == -14)
                {
                    braleTecTixianData.TixianComPlete(id);
                    updateData();
                    MenuManager.Instance.ShowCommonNews(resJson.GetString("msg"));
                }
                else if (resJson.GetInt("code") == -15)
                {
                    MenuManager.Instance.ShowCommonNews(resJson.GetString("msg"));
                }
                else if (resJson.GetInt("code") == -19)
                {
                    SimpleJson.JsonObject data = resJson.GetJsonObject("data");
                    int watchAdNum = data.GetInt("finish");
                    int needAdNum = data.GetInt("need");
                    braleTecData.changeVideoAD(watchAdNum);
                    MenuManager.Instance.showWalletVideoTipsWindow(watchAdNum, needAdNum);
                }
                else
                {
                    MenuManager.Instance.ShowCommonNews(resJson.GetString("msg"));
                }
            }
            else
            {
                MenuManager.Instance.ShowCommonNews("提现失败！");
            }
        }, null);
    }

    private void OnDisable()
    {
        // Leaving the panel while the guide step is 1 advances the new-player guide.
        if (braleTecData.getNewPlayerGuide() == 1)
        {
            braleTecData.addNewPlayerGuide();
        }
    }


}
