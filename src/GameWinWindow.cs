/*
 * Shows the level-complete reward window. On enable it hides the stars, works out the base and
 * multiplied cash reward, records the daily and work mission progress, and reveals the close
 * button after 3 seconds. OnAnimationFinished then turns on one star every half second and slides
 * the red pack up. The player either claims normally through GoToMap, which levels up and reloads
 * the "game" scene, or watches a video. Only a finished video credits the multiplied amount,
 * writes a wallet entry and opens the cash window. When braleTecCommonData.isBraletec_WhiteBag is
 * set, the window skips its UI and goes straight to the map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GameWinWindow : MonoBehaviour {
    /// <summary>
    /// Indexed from 0 by OnEnable and MenuCompleteCor; OnEnable always touches three entries, so
    /// the array needs at least three elements.
    /// </summary>
    public GameObject[] stars;//关卡通关结果显示的星星
    public Text lbCash;
    public Text lbDoubleCash;
    public Text lbTips;
    public GameObject redPackBG;
    private float addCashNum;//闯关获得的红包
    private float addDoubleCashNum;//翻倍领取获得的红包
    public GameObject btnClose;//关闭button
    // Use this for initialization
    void Start () {
		
	}

    public void OnEnable()
    {
        //白包控制不开启现实的UI
        if (braleTecCommonData.isBraletec_WhiteBag)
        {
            // Returning here skips every reward step, so no mission progress or cash is recorded
            // in this mode, although GoToMap still levels up.
            GoToMap();
            return;
        }
        // The window is reused between levels, so all three stars are reset here; MenuCompleteCor
        // turns them back on one by one.
        for (int i = 0; i < 3; i++)
        {
            stars[i].SetActive(false);
        }
        //领取红包获得
        braleTecDayMissonData.addDay_MissonData("tiaozhan");//完成一次是任务通关
        // The base value comes from calculationCash passed through saveLineCash. The shown amount
        // is that base times getCashPower, e.g. a base of 0.5 with power 3 gives 1.5.
        addCashNum = braleTecData.saveLineCash(braleTecData.calculationCash());
        addDoubleCashNum = braleTecData.getCashPower()*addCashNum;

        lbDoubleCash.text = braleTecData.powerUp_Cash(addDoubleCashNum);
        // The tip prints the float with default formatting, while lbDoubleCash goes through
        // powerUp_Cash.
        lbTips.text = "领取后可获得:"+addDoubleCashNum+"元";

        btnClose.gameObject.SetActive(false);
        BraleTecWorkData.AddMissonProgress(3, 1);
        // Clearing gameType stops GetRedPackCash.closeMenu from routing back to ShowWin or
        // ShowFail after this window.
        braleTecCommonData.gameType = "";
        // Puts the red pack at local y 125 as its start position; OnAnimationFinished later moves
        // it to 225.
        Vector3 packPos = redPackBG.transform.localPosition;
        packPos.y = 125;
        redPackBG.transform.localPosition = packPos;
        // Invoke finds the method by its string name, so renaming ShowbtnClose silently breaks the
        // delayed close button.
        Invoke("ShowbtnClose", 3);
    }
    private void ShowbtnClose()
    {
        btnClose.gameObject.SetActive(true);
    }
    public void OnAnimationFinished()
    {
        // The star coroutine and the 0.1 s move of the red pack up to local y 225 run at the same
        // time.
        StartCoroutine(MenuCompleteCor());
        Vector3 packPos = redPackBG.transform.localPosition;
        packPos.y = 225;

        iTween.MoveTo(redPackBG, iTween.Hash("position", packPos, "time", 0.1f, "easetype", iTween.EaseType.linear, "islocal", true));

    }
    IEnumerator MenuCompleteCor()
    {
        // Runs mainscript.Instance.stars times, so that value must not exceed the length of the
        // stars array.
        for (var i = 0; i < mainscript.Instance.stars; i++)
        {
            //Wait to display each star
            yield return new WaitForSeconds(.5f);
            stars[i].SetActive(true);
            SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.hit);      
        }
    }
    // Update is called once per frame
    void Update () {
		
	}
    //一般领取触发方法
    public void baseGetCash()
    {
        // A normal claim credits no cash; it only moves on to the next level.
        GoToMap();
    }
    //翻倍领取触发方法
    public void doubleGetCash()
    {
        //统计过关时红包视频点击量
        if (AsMgr.ins)
            AsMgr.ins.statisticalYMEvents("video_finishhongbao_click", "1");
        braleTecCommonData.video_Type = "finishhongbao";
        braleTecCommonData.video_Type_cn = "通关红包";
        braleTecCommonData.isShowFullVideo = BraleTecADData.isOpenFullVideo(3);//通关广告
        // Cash is credited only inside the completion callback, so an unfinished video adds
        // nothing and leaves the window open.
        AsMgr.ins.showVideoAd(delegate ()
        {
            //统计过关时红包视频完成量
            if (AsMgr.ins)
                AsMgr.ins.statisticalYMEvents("video_finishhongbao_success", "1");
            addCash(addDoubleCashNum);
            gameObject.SetActive(false);
        });
    }
    //开启获得新红包calss
    private void addCash(float num)
    {
        // Sets isLevelComplete to true here, while GoToMap sets it to false.
        braleTecData.addCash(num);
        braleTecCommonData.isLevelComplete = true;//下一关卡是否解锁引导
        walletData mywalletData = new walletData();
        mywalletData.cashNum = num;
        mywalletData.type ="闯关红包";
        // DateTime.Now already has Local kind, so ToLocalTime returns it unchanged; the string
        // uses the current culture's format.
        System.DateTime dt = DateTime.Now;
        dt = dt.ToLocalTime();
        mywalletData.DataTime = dt.ToString();
        braleTecWalletData.addWalletData(mywalletData);
        braleTecCommonData.interactiveWalletData = mywalletData;
        MenuManager.Instance.cashWindow.SetActive(true);
    }
    //关闭窗体,进入地图
    private void GoToMap()
    {
        // The loading object is shown only when MenuManager exists, but levelUp and the scene
        // reload always run.
        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
        if (MenuManager.Instance != null)
        {
            ShowLoading(MenuManager.Instance.Loading);
        }
        braleTecData.levelUp();
        braleTecCommonData.isLevelComplete = false;//下一关卡是否解锁引导
        SceneManager.LoadScene("game");
    }
    private void ShowLoading(GameObject loading)
    {
        loading.SetActive(true);
    }
}
