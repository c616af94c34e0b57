/*
 * Runs a withdrawal panel where each button stands for a fixed amount. Awake wires every button
 * through WalletWindow_TixianButton with its index and amount, taken from SP_TixianCash when
 * BraleTecWorkData.isOpen is set and from TixianCash otherwise. Picking a button stores its index
 * in id and its amount in cashMoney. updateData refreshes the balance label, hides buttons whose
 * withdrawal is recorded and re-highlights the choice. The withdraw action requires login, checks
 * the balance and per-index rules, then posts a signed gameCash request and records a success
 * locally.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WalletWindowMenu : MonoBehaviour
{

    /// <summary>
    /// Index of the selected button; OnEnable resets it to 3 every time the panel opens.
    /// </summary>
    private int id = 3;
    private float cashMoney;
    public Text lbCash;

    public List<Button> TixianButtons = new List<Button>();

    /// <summary>
    /// Amounts by button index. Loops run to the amount list's Count and index TixianButtons with
    /// the same i, so TixianButtons must be at least as long as the list in use.
    /// </summary>
    public List<float> TixianCash = new List<float>();

    public List<float> SP_TixianCash = new List<float>();
    void Awake()
    {
        
        if (BraleTecWorkData.isOpen)
        {
            for (int i = 0; i < SP_TixianCash.Count; i++)
            {
                // The lambda forwards the button's own index, so a click selects that button's
                // amount.
                TixianButtons[i].GetComponent<WalletWindow_TixianButton>().Init((int btnID) =>
                {
                    btnSwitchData(btnID);
                }, i, SP_TixianCash[i]);
            }
        }
        else
        {
            for (int i = 0; i < TixianCash.Count; i++)
            {
                TixianButtons[i].GetComponent<WalletWindow_TixianButton>().Init((int btnID) =>
                {
                    btnSwitchData(btnID);
                }, i, TixianCash[i]);
            }
        }
            
        
    }



    void Start()
    {
        
    }

    void OnEnable()
    {
        // Each opening preselects index 3, refreshes the display and hides every QuickItem hint.
        btnSwitchData(3);
        updateData();
        btnHideQuickItem();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void btnHideQuickItem()
    {
        for (int i = 0; i < TixianButtons.Count; i++)
        {
            // Looks up a nested child path; buttons without it are skipped.
            Transform itemQuick = TixianButtons[i].transform.Find("isChoose/QuickItem");
            if (itemQuick != null)
            {
                itemQuick.gameObject.SetActive(false);
            }
        }
    }

    public void btnSwitchData(int btnID)
    {
        id = btnID;

        if (BraleTecWorkData.isOpen)
        {
            // Uses the same isOpen test as Awake, so the amount matches the label the button
            // shows.
            cashMoney = SP_TixianCash[id];
        }
        else
        {
            cashMoney = TixianCash[id];
        }
        updateData();
    }

    private void updateData()
    {
        lbCash.text = "$"+braleTecData.getCash().ToString("0.00");
        
        if(BraleTecWorkData.isOpen)
        {
            for (int i = 0; i < SP_TixianCash.Count; i++)
            {
                // A positive count for index i marks that withdrawal as done and hides its button.
                // Nothing in this method shows a hidden button again.
                if(braleTecTixianData.getMyTixianData(i) > 0)
                {
                    TixianButtons[i].gameObject.SetActive(false);
                }
                
                TixianButtons[i].GetComponent<WalletWindow_TixianButton>().UpdateBtn(id);
            }
        }
        else
        {
            for (int i = 0; i < TixianCash.Count; i++)
            {
                if (braleTecTixianData.getMyTixianData(i) > 0)
                {
                    TixianButtons[i].gameObject.SetActive(false);
                }
                TixianButtons[i].GetComponent<WalletWindow_TixianButton>().UpdateBtn(id);
            }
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

        

        // Without login the authorization window opens and none of the withdrawal checks run.
        if (braleTecData.checkHaveLogin() == false)
        {
            MenuManager.Instance.authorizationWindow.SetActive(true);
            return;
        }
        startTixian();
    }

    void startTixian()
    {
        float myCash = braleTecData.getCash();
        float tixianNum = cashMoney;
        // Example: a balance of 1.20 with a 2.00 choice stops here with a prompt.
        if (tixianNum > myCash)
        {
            MenuManager.Instance.ShowCommonNews("再努力一下就能兑换了！");
            return;
        }
        // Index 0 needs a non-zero mission day and notices turned on. Indexes 1 and 2 need their
        // mission pass. Other indexes below the last two need the wallet level read from the
        // button's isChoose child. The last two indexes skip these per-index checks.
        if (id == 0)
        {
            if (braleTecData.getMissonDay() == 0)
            {
                MenuManager.Instance.ShowCommonNews("明天再来就能提现了哦");
                return;
            }
            if (braleTecCommonData.isOpenNotice == false)
            {
                MenuManager.Instance.ShowCommonNews("打开通知才能领取哦");
                return;
            }

        }
        else if (id == 1)
        {
            if (braleTecData.getMissonPass(id) == 0)
            {
                MenuManager.Instance.ShowCommonNews("新手豪礼进度不够哦！");
                return;
            }
        }
        else if (id == 2)
        {
            if (braleTecData.getMissonPass(id) == 0)
            {
                MenuManager.Instance.ShowCommonNews("新手豪礼进度不够哦！");
                return;
            }
        }
        else if (id < (TixianButtons.Count - 2))
        {
            int myLevel = TixianButtons[id].transform.Find("isChoose").GetComponent<wk_WalletWindowChooseItem>().level;
            if (BraleTecWorkData.getLevel() < myLevel)
            {
                MenuManager.Instance.ShowCommonNews("钱包等级不足！");
                return;
            }
        }


        if ((BraleTecWorkData.isOpen == true) && (id > 2) && (id < (TixianButtons.Count - 2)) && AsMgr.ins)
        {
            AsMgr.ins.statisticalYMEvents("qianbao_tixian_push", id + "");
        }




        // The amount is sent in hundredths and rounded: 0.3 becomes 30.
        int money = (int)Math.Round(tixianNum * 100f);
        SimpleJson.JsonObject dic = new SimpleJson.JsonObject();

        dic.Add("openid", braleTecData.myUserInfo().openid);
        dic.Add("game", braleTecCommonData.myPlatformData.game);
        dic.Add("channel", "tt");
        dic.Add("os", braleTecCommonData.myPlatformData.os);
        dic.Add("amount", money);

        // The signature is the MD5 of amount, game and openid joined in this fixed order with a
        // key. Changing the order or the field text changes the hash.
        string signStr = NetMgr.GetMD5("amount=" + dic.GetInt("amount") + "&gameid=" + dic.GetString("game") + "&openid=" + dic.GetString("openid") + "&key=YOUR_SIGN_KEY");
        dic.Add("sign", signStr);
        // The callback runs when the response arrives and reads the id field at that moment.
        // tixianNum is a local captured when the request was sent.
        NetMgr.post("gameCash", dic.ToString(), (res) =>
        {
            if (res != null && res != "")
            {
                SimpleJson.JsonObject resJson = SimpleJson.SimpleJson.DeserializeObject<SimpleJson.JsonObject>(res);
                Debug.Log("##>>>>>>>[nomalCash_code]:" + resJson.GetInt("code") + " msg " + resJson.GetString("msg"));
                // Code 0 adds a negative wallet entry dated now and marks the index done. Codes
                // -14 and -15 show the server message. Any other code shows a generic failure, or
                // a name-verification message when msg contains V2.
                if (resJson.GetInt("code") == 0)
                {
                    walletData newWalletData = new walletData();
                    newWalletData.type = "提现";
                    newWalletData.cashNum = -tixianNum;
                    DateTime dateTime = DateTime.Now;
                    dateTime = dateTime.ToLocalTime();
                    newWalletData.DataTime = dateTime.ToString();
                    braleTecWalletData.addWalletData(newWalletData);
                    if (BraleTecWorkData.isOpen)
                    {
                        // The local balance is reduced only when isOpen is set and id is one of
                        // the first three or the last two indexes.
                        if ((id <= 2) || (id >= (TixianButtons.Count - 2)))
                        {
                            braleTecData.addCash(-tixianNum);
                        }
                    }

                    braleTecTixianData.TixianComPlete(id);
                    updateData();
                }
                else if (resJson.GetInt("code") == -14 ||
                    resJson.GetInt("code") == -15)
                {
                    MenuManager.Instance.ShowCommonNews(resJson.GetString("msg"));
                }
                else
                {
                    if (resJson.GetString("msg").Contains("V2"))
                    {
                        MenuManager.Instance.ShowCommonNews("微信未实名认证");
                    }
                    else
                    {
                        MenuManager.Instance.ShowCommonNews("提现失败！");
                    }
                    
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
