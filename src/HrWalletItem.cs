/*
 * One row of the withdrawal tier list, filled by walletHRWindow.switchData through init. init
 * turns the tier's money from cents into yuan. It compares levels cleared (showLevel - 1) with the
 * tier's required level, then sets the lock tip, the video progress bar and which of the withdraw,
 * locked and done objects are visible. Tixian sends the withdrawal through
 * walletHRWindow.Post2UserCash unless one was already made today. LockTixian tells the player
 * which condition is still missing, or opens the video tips window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HrWalletItem : MonoBehaviour {
    private int id;//数据id
    private int goods_ID;//当前档位ID，提交的参数所需的ID
    private int maxVideo;//需要的视频数
    private int maxLevel;//允许提现的关卡数
    private float cashNum;//提现现金数
    private bool isPass;//已审阅过
    public Text lbCash;
    public Text lbType;
    public Text lblockType;//未通过提现显示文本
    public Text lblockType2_nowLevel;//未通过提现显示文本,显示当前关卡
    public GameObject LockButtonTip;//档位解锁提示
    public GameObject TixianButton;
    public GameObject TixianLockButton;
    public GameObject TixianLockEnd;
    public GameObject UnLockBox;//档位解锁遮罩
    public Image bar;//进度条
    public Text barNum;//进度文本
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
    public void init(CashVidoeConditionData data)
    {
        id = data.id;
        goods_ID = data.goods_id;
        maxVideo = data.video;
        maxLevel = data.level;
        // The amount arrives in cents and is rounded to two decimals, e.g. 150 becomes 1.5 and
        // shows as "1.5元".
        cashNum = (float)Math.Round(data.money / 100f,2);
        // Any non-zero pass value counts as already withdrawn.
        isPass = data.pass != 0;

        lbCash.text = cashNum + "元";
        lbType.text = cashNum + "元现金";


        //初始化进度条
        int showLevel = (braleTecData.showLevel - 1);
        int videoCount = braleTecCashVidoeConditionData.nowVideoCount;
        // Float ratio, e.g. 3 of 5 videos gives 0.6. It can pass 1, but the bar text is capped at
        // max/max below.
        float progress = (float)videoCount / maxVideo;
        float cash = braleTecData.getCash();

        //需要谨记，如果不是当前ID，不需要知道是否通过
        if ((braleTecData.showLevel - 1) < maxLevel)//未通过
        {
            LockButtonTip.SetActive(true);
            lblockType.text = "通过第" + maxLevel + "关解锁";
            lblockType2_nowLevel.text = "(当前" + showLevel + "关)";
        }
        else
        {
            LockButtonTip.SetActive(false);
        }
        //如果当前档位解锁了，进度条更新
        if(LockButtonTip.activeSelf)
        {
            //如果id <= 第一进度直接开启，>= 点击跳转前往界面
            if (id<=braleTecCashVidoeConditionData.nowID+1)
            {
                if (videoCount < maxVideo)
                {
                    bar.fillAmount = progress;
                    barNum.text = videoCount + "/" + maxVideo;
                }
                else
                {
                    bar.fillAmount = progress;
                    barNum.text = maxVideo + "/" + maxVideo;
                }
            }
            else
            {
                //如果不是当前ID，不用像解锁ID那样统计进度
                TixianLockEnd.SetActive(false);
                bar.fillAmount = 0;
                barNum.text = "";
            }
            TixianButton.SetActive(false);
            TixianLockButton.SetActive(true);
            TixianLockEnd.SetActive(false);
        }
        else
        {
            if (isPass == false)
            {
                // The withdraw button appears only once every required video is watched (progress
                // of 1 or more); until then the locked button shows instead.
                bool video = progress < 1 ? false : true;
                TixianButton.SetActive(video);
                TixianLockButton.SetActive(!video);
                if (videoCount < maxVideo)
                {
                    bar.fillAmount = progress;
                    barNum.text = videoCount + "/" + maxVideo;
                }
                else
                {
                    bar.fillAmount = progress;
                    barNum.text = maxVideo + "/" + maxVideo;
                }
            }
            else
            {
                TixianButton.SetActive(false);
                TixianLockButton.SetActive(false);
                bar.fillAmount = 1;
                barNum.text = "";
            }
            TixianLockEnd.SetActive(isPass);
        }

    }
    /// <summary>
    /// 直接提现用
    /// </summary>
    public void Tixian()
    {
        // The daily limit is checked before any request is sent.
        if (braleTecCashVidoeConditionData.isTixian_Today)
        {
            MenuManager.Instance.ShowCommonNews("今日已提现,请明日再来");
            return;
        }
        // goods_ID identifies the tier to the server; Post2UserCash also checks the local balance.
        MenuManager.Instance.hrWalletWindow.GetComponent<walletHRWindow>().Post2UserCash(goods_ID, cashNum);
    }
    /// <summary>
    /// 看视频用  解锁方式
    /// </summary>
    public void LockTixian()
    {
        int showLevel = (braleTecData.showLevel - 1);
        // Checked in order: required level, then the earlier tier must be withdrawn (maxLevel
        // above NowPassLevel), then the video count. If all three are met, this does nothing.
        if (showLevel < maxLevel)//未通过
        {
            MenuManager.Instance.ShowCommonNews("需通过" + maxLevel + "关,当前" + showLevel + "关");
            return;
        }

        if (maxLevel > braleTecCashVidoeConditionData.NowPassLevel)
        {
            MenuManager.Instance.ShowCommonNews("成功提现上一档位后解锁");
            return;
        }

        int videoCount = braleTecCashVidoeConditionData.nowVideoCount;
        if (videoCount < maxVideo)
        {
            MenuManager.Instance.showWalletVideoTipsWindow(videoCount, maxVideo);
        }
    }
}
