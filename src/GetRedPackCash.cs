/*
 * Shows queued mid-game red packs one at a time. Each enable takes the first OpenRedPackWindowData
 * from braleTecCommonData.myOpenRedPackWindowData and removes it. It then works out the amount
 * either with the level formula (isDouble) or from the entry or the bubble cash. doubleGetCash
 * picks the ad flow by the entry's name and decides when addCash runs. addCash hides the window,
 * credits the amount, writes a wallet entry and opens the cash window. closeMenu opens the red
 * pack window again while entries remain, then hands over to the win or fail window according to
 * gameType.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
//中途获得红包
public class GetRedPackCash : MonoBehaviour {
    public Text lbDoubleCash;
    public Text lbTips;
    public GameObject btnClose;
    public GameObject redPackBG;
    public GameObject HandTips;
    private float addCashNum;//中途获得的红包
    private float addDoubleCashNum;//翻倍领取获得的红包
    private OpenRedPackWindowData _redPackData;
    void Start () {

	}
    public void OnEnable()
    {
        // With an empty queue the window closes at once, which still lets closeMenu hand over to
        // the win or fail window.
        if (braleTecCommonData.myOpenRedPackWindowData.Count == 0)
        {
            closeMenu();
            return;
        }
        _redPackData = braleTecCommonData.myOpenRedPackWindowData[0];
        // The entry leaves the queue before it is shown, so closing without claiming drops it for
        // good.
        braleTecCommonData.myOpenRedPackWindowData.RemoveAt(0);
        // isDouble uses the same formula as the level win reward. Otherwise a cashNum of 0 means
        // the accumulated popoCash is used, after saveLineCash; any other cashNum is used as
        // given.
        if(_redPackData.isDouble)
        {
            addCashNum = braleTecData.saveLineCash(braleTecData.calculationCash());
            addDoubleCashNum = braleTecData.getCashPower() * addCashNum;
        }
        else
        {
            if (_redPackData.cashNum == 0)
            {
                addDoubleCashNum = braleTecData.saveLineCash(braleTecCommonData.popoCash);
            }
            else
                addDoubleCashNum = _redPackData.cashNum;
        }
        lbDoubleCash.text = braleTecData.powerUp_Cash(addDoubleCashNum);
        // Formats to two decimals, e.g. 1.5 shows as 1.50.
        lbTips.text = "领取后可获得:" + addDoubleCashNum.ToString("0.00") + "元";
        btnClose.gameObject.SetActive(false);
        HandTips.SetActive(false);

        Vector3 packPos = redPackBG.transform.localPosition;
        packPos.y = 125;

        // Slides the pack to local y 125 over 0.2 s; OnAnimationFinished lifts it to 225.
        iTween.MoveTo(redPackBG, iTween.Hash("position", packPos, "time", 0.2f, "easetype", iTween.EaseType.linear, "islocal", true));

        // For "评分_GOOD" entries the close button is never activated.
        if(_redPackData.name != "评分_GOOD")
            Invoke("ShowbtnClose", 3);
    }
    private void ShowbtnClose()
    {
        btnClose.gameObject.SetActive(true);
    }
    public void OnAnimationFinished()
    {
        Vector3 packPos = redPackBG.transform.localPosition;
        packPos.y = 225;
       
        iTween.MoveTo(redPackBG, iTween.Hash("position", packPos, "time", 0.1f, "easetype", iTween.EaseType.linear, "islocal", true));
      
    }
    // Update is called once per frame
    void Update () {

	}
    //一般领取触发方法
    public void baseGetCash()
    {
        closeMenu();
    }
    //翻倍领取触发方法
    public void doubleGetCash()
    {
        // Every branch needs AsMgr.ins. Without it, or with a name matching no branch, nothing is
        // credited and the window stays open.
        if(AsMgr.ins)
        {
            // This is the only branch that waits for a finished video. Its callback also records
            // the daily mission, resets popoCash and calls userQuickRedPackTime before crediting.
            if(_redPackData.name == "领红包")//通过解锁红包
            {
                AsMgr.ins.showVideoAd(delegate ()
                {
                    braleTecDayMissonData.addDay_MissonData("linghongbao");//通过领取红包
                    braleTecCommonData.popoCash = 0;
                    braleTecQuickRedPackData.userQuickRedPackTime();
                    addCash(addDoubleCashNum);
                });
            }
            else if(_redPackData.name == "泡泡红包")//泡泡红包
            {
                AsMgr.ins.statisticalYMEvents("new_qipao_success", "1");
                // The bubble count drops by one and popoCash is reset before any ad.
                // addDoubleCashNum was already computed in OnEnable, so the reset does not change
                // this payout.
                braleTecData.addPopoRedPack(-1);
                braleTecCommonData.popoCash = 0;
                
                // The full-screen path credits only from showWindowAD's callback. The interstitial
                // path and the no-ad path credit immediately.
                if (BraleTecHrAdData.isShowPopoAD())
                {
                    AsMgr.ins.setTrackingEvent("qipao");
                    AsMgr.ins.statisticalYMEvents("quanpin", "qipao");
                    showWindowAD();
                }
                else if (BraleTecHrAdData.isShowPopo_in_AD())
                {
                    AsMgr.ins.setTrackingEvent("qipao");
                    AsMgr.ins.statisticalYMEvents("chapin", "qipao");
                    showInterstitialAd();
                    addCash(addDoubleCashNum);
                }
                else
                    addCash(addDoubleCashNum);
            }
            else if (_redPackData.name == "评分_GOOD")//评分太好
            {
                AsMgr.ins.statisticalYMEvents("good_success", "1");
                // A GOOD rating always credits the cash; the interstitial is only an optional
                // extra shown first.
                if (BraleTecHrAdData.isShowGoodAD())
                {
                    AsMgr.ins.setTrackingEvent("good");
                    AsMgr.ins.statisticalYMEvents("chapin", "good");
                    showInterstitialAd();
                }
                addCash(addDoubleCashNum);
            }
            else if (_redPackData.name == "评分_GREAT")//评分完美
            {
                AsMgr.ins.statisticalYMEvents("perfect_success", "1");
                // Uses the same three-way choice as the bubble branch, driven by the PERFECT
                // checks.
                if (BraleTecHrAdData.isShowPERFECTAD())
                {
                    AsMgr.ins.setTrackingEvent("perfect");
                    AsMgr.ins.statisticalYMEvents("quanpin", "perfect");
                    showWindowAD();
                }
                else if (BraleTecHrAdData.isShowPERFECT_in_AD())
                {
                    AsMgr.ins.setTrackingEvent("perfect");
                    AsMgr.ins.statisticalYMEvents("chapin", "perfect");
                    showInterstitialAd();
                    addCash(addDoubleCashNum);
                }
                else
                    addCash(addDoubleCashNum);
            }
        }
        
    }
    /// <summary>
    /// 显示插屏类型
    /// </summary>
    private void showWindowAD()
    {
        if (AsMgr.ins)
        {
            // The cash is credited only when AsMgr calls back, and nothing happens if AsMgr.ins is
            // missing.
            AsMgr.ins.showWindowAD(delegate ()
            {
                addCash(addDoubleCashNum);
            });
        }
    }
    /// <summary>
    /// 显示视频广告
    /// </summary>
    private void showVideoAD()
    {
        if (AsMgr.ins)
        {
            AsMgr.ins.showVideoAd(delegate ()
            {
                addCash(addDoubleCashNum);
            });
        }
    }
    /// <summary>
    /// 显示插屏广告
    /// </summary>
    private void showInterstitialAd()
    {
        if (AsMgr.ins)
        {
            // No callback is passed, so every caller of showInterstitialAd credits the cash
            // itself.
            AsMgr.ins.showInterstitialAdWaitTime(braleTecCommonData.interstitialOpenDelayTime);
        }
    }
    //开启获得新红包calss
    private void addCash(float num)
    {
        // The window is deactivated first. The wallet entry's type is the queue entry's name, not
        // a fixed label.
        gameObject.SetActive(false);
        braleTecData.addCash(num);
        walletData mywalletData = new walletData();
        mywalletData.cashNum = num;
        mywalletData.type = _redPackData.name;
        System.DateTime dt = DateTime.Now;
        dt = dt.ToLocalTime();
        mywalletData.DataTime = dt.ToString();
        braleTecWalletData.addWalletData(mywalletData);
        braleTecCommonData.interactiveWalletData = mywalletData;
        MenuManager.Instance.cashWindow.SetActive(true);
    }
    //关闭窗体
    private void closeMenu()
    {
        // Priority order: remaining queued red packs first, then ShowWin when gameType is "pass",
        // then ShowFail when it is "Fail"; any other value just closes.
        gameObject.SetActive(false);
        //如果没领转还要打开打开下一个领取红包
        if (braleTecCommonData.myOpenRedPackWindowData.Count > 0)
            MenuManager.Instance.redPackCashWindow.SetActive(true);
        else if (braleTecCommonData.gameType == "pass")
        {
            GameEvent.Instance.ShowWin();//重新判断win 窗体
        }
        else if (braleTecCommonData.gameType == "Fail")
        {
            GameEvent.Instance.ShowFail();//重新判断失败窗体
        }
    }
}
