/*
 * Newcomer red pack window. On enable it sets a fixed claim amount of 66 and hides the close
 * button and the hand hint; OnAnimationFinished then shows the hand. doubleGetCash credits the
 * amount through addCash, logs the claim event, hides the window and calls addNewPlayerGuide nine
 * times in a row.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class newPlayer_RedPackWindow : MonoBehaviour {
    public Text lbCash;
    public Text lbDoubleCash;
    public GameObject btnClose;
    private float addCashNum;//新人引导获得的红包
    private float addDoubleCashNum;//翻倍领取获得的红包
    public GameObject HandTips;
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnEnable()
    {
        addCashNum = 1f;
        addDoubleCashNum = 66;

        btnClose.gameObject.SetActive(false);
        HandTips.SetActive(false);
    }


    //翻倍领取触发方法
    public void doubleGetCash()
    {
        addCash(addDoubleCashNum);
        //统计新人红包领取量
        if (AsMgr.ins)
            AsMgr.ins.statisticalYMEvents("xinshou_hongbao", "1");

        gameObject.SetActive(false);
        // addNewPlayerGuide is called nine times in succession, after the window is already
        // inactive.
        braleTecData.addNewPlayerGuide();
        braleTecData.addNewPlayerGuide();
        braleTecData.addNewPlayerGuide();
        braleTecData.addNewPlayerGuide();
        braleTecData.addNewPlayerGuide();
        braleTecData.addNewPlayerGuide();
        braleTecData.addNewPlayerGuide();
        braleTecData.addNewPlayerGuide();
        braleTecData.addNewPlayerGuide();

        
    }
    public void OnAnimationFinished()
    {
        HandTips.SetActive(true);
    }
    //开启获得新红包calss
    private void addCash(float num)
    {
        // The fixed amount passes through saveLineCash first, so the credited and recorded value
        // is the adjusted one.
        num = braleTecData.saveLineCash(num);
        braleTecData.addCash(num);
        if (AsMgr.ins)
            AsMgr.ins.UploadforNewplay();
        walletData mywalletData = new walletData();
        mywalletData.cashNum = num;
        mywalletData.type = "新人红包";
        System.DateTime dt = DateTime.Now;
        dt = dt.ToLocalTime();
        mywalletData.DataTime = dt.ToString();
        braleTecWalletData.addWalletData(mywalletData);
        braleTecCommonData.interactiveWalletData = mywalletData;
        MenuManager.Instance.cashWindow.SetActive(true);
    }
}
