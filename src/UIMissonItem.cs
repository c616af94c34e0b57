/*
 * Renders one row of a day's task list and handles its buttons. InitMissonItem stores the day and
 * task data and hides all six buttons. It then uses the task's type string to choose how current
 * progress is computed: from level locks and saved star counts, or from a stored per-day counter.
 * The same choice sets the icon and the one action button to show. Progress is drawn as a
 * current/target label and a fill ratio. Once the target is met, the action button gives way to
 * btnStop or btnGetMisson, and the click handlers read the itemData that InitMissonItem stored.
 */
using InitScriptName;
using UnityEngine;
using UnityEngine.UI;

public class UIMissonItem : MonoBehaviour
{
    /// <summary>
    /// Set by InitMissonItem; the click handlers read its day, order, type, activty and num, so
    /// InitMissonItem has to run before any button is clicked.
    /// </summary>
    missonData itemData;
    public Image icon;
    public Text lbTips;
    public Text lbprogress;
    public Image sbrPro;
    public Text lbSbr;


    public Button btnVideo;
    public Button btnFinish;
    public Button btnPass;
    public Button btnShare;

    public Button btnGetMisson;
    public Button btnStop;


    int itemDayID;

    public void InitMissonItem(int day, missonData data)
    {
        itemDayID = day;
        itemData = data;
        lbTips.text = itemData.detail;
        lbprogress.text = "提现进度+" + itemData.activty;
        // Every button starts hidden so a reused row keeps nothing from an earlier task; the
        // switch below turns on at most one action button.
        btnVideo.gameObject.SetActive(false);
        btnPass.gameObject.SetActive(false);
        btnShare.gameObject.SetActive(false);
        btnFinish.gameObject.SetActive(false);
        btnGetMisson.gameObject.SetActive(false);
        btnStop.gameObject.SetActive(false);
        int sbrMax = 0;
        // btnShow remembers the action button the switch turned on, so it can be hidden again when
        // the target is met; for a type the switch does not list it stays null and sbrMax stays 0.
        Button btnShow = null;
        switch (itemData.type)
        {
            case "tongguan":
                int tongGuanMax = LevelsMap._instance.GetMapLevels().Count;
                int tongGuanSbr = 0;


                // Walks levels upward from 1 and stops at the first locked one, so tongGuanSbr
                // ends as the last unlocked level of an unbroken run; with levels 1 to 5 unlocked
                // and 6 locked it is 5.
                for (int i = 1; i <= tongGuanMax; i++)
                {
                    if (LevelsMap.IsLevelLocked(i))
                    {
                        break;
                    }
                    tongGuanSbr = i;
                }
                // The last unlocked level only counts once it has stars saved; if level 5 has a
                // saved star count of 0 or none at all, progress becomes 4.
                if (PlayerPrefs.GetInt(string.Format("Level.{0:000}.StarsCount", tongGuanSbr), 0) == 0)
                {
                    tongGuanSbr = tongGuanSbr - 1;
                }
                sbrMax = tongGuanSbr;
                btnPass.gameObject.SetActive(true);
                btnShow = btnPass;

                icon.sprite = Resources.Load("png/missonItem/misson_tips2", typeof(Sprite)) as Sprite;
                break;
            case "xingxing":
                int xingxingMax = LevelsMap._instance.GetMapLevels().Count;
                int xingxingSbr = 0;

                // Sums the saved star counts of every level on the map, locked or not, and unset
                // keys add 0; stars of 3, 2 and 0 give 5.
                for (int i = 1; i <= xingxingMax; i++)
                {
                    xingxingSbr += PlayerPrefs.GetInt(string.Format("Level.{0:000}.StarsCount", i), 0);
                }
                sbrMax = xingxingSbr;
                btnPass.gameObject.SetActive(true);
                btnShow = btnPass;
                icon.sprite = Resources.Load("png/missonItem/misson_tips1", typeof(Sprite)) as Sprite;
                break;
            case "shipin":
                // These types read a stored counter for the task's day, passed as itemData.day -
                // 1, so a day-1 task passes 0.
                sbrMax = braleTecDayMissonData.GetDay_MissonData(itemData.day - 1, "shipin");
                btnVideo.gameObject.SetActive(true);
                btnShow = btnVideo;

                icon.sprite = Resources.Load("png/missonItem/misson_tips4", typeof(Sprite)) as Sprite;
                break;
            case "zuanpan":
                sbrMax = braleTecDayMissonData.GetDay_MissonData(itemData.day - 1, "zuanpan");

                btnFinish.gameObject.SetActive(true);
                btnShow = btnFinish;

                icon.sprite = Resources.Load("png/missonItem/misson_tips5", typeof(Sprite)) as Sprite;
                break;
            case "fuli":
                sbrMax = braleTecDayMissonData.GetDay_MissonData(itemData.day - 1, "fuli");
                btnFinish.gameObject.SetActive(true);
                btnShow = btnFinish;

                icon.sprite = Resources.Load("png/missonItem/misson_tips6", typeof(Sprite)) as Sprite;
                break;
            case "linghongbao":
                sbrMax = braleTecDayMissonData.GetDay_MissonData(itemData.day - 1, "linghongbao");
                btnFinish.gameObject.SetActive(true);
                btnShow = btnFinish;

                icon.sprite = Resources.Load("png/missonItem/misson_tips7", typeof(Sprite)) as Sprite;
                break;
            case "tiaozhan":
                sbrMax = braleTecDayMissonData.GetDay_MissonData(itemData.day - 1, "tiaozhan");
                btnPass.gameObject.SetActive(true);
                btnShow = btnPass;

                icon.sprite = Resources.Load("png/missonItem/misson_tips1", typeof(Sprite)) as Sprite;
                break;
        }
        // Label and bar both compare sbrMax with itemData.num; 3 of 5 shows 3/5 and a fill of 0.6.
        // The float cast keeps the division from truncating to 0, and Unity clamps fillAmount to
        // 0–1, so 7 of 5 shows a full bar.
        lbSbr.text = sbrMax + "/" + itemData.num;
        sbrPro.fillAmount = (float)(sbrMax) / itemData.num;

        // When the target is met, btnStop is shown if braleTecData.isMissonPass reports this day
        // and order, and btnGetMisson is shown otherwise.
        if (sbrMax >= itemData.num)
        {
            if (btnShow != null)
            {
                btnShow.gameObject.SetActive(false);
            }

            bool isIn = braleTecData.isMissonPass(itemData.day, itemData.order);
            btnStop.gameObject.SetActive(isIn);
            btnGetMisson.gameObject.SetActive(!isIn);
        }
    }

    /// <summary>
    /// Tasks whose day is below getMissonDay() + 1 are refused with a notice; if getMissonDay()
    /// returns 2, only days 3 and later go on. The shipin counter is only incremented inside the ad
    /// callback, which then calls NewPlayerGift.switchDay_misson.
    /// </summary>
    public void toVideo()
    {
        if (itemData.day < braleTecData.getMissonDay() + 1)
        {
            MenuManager.Instance.ShowCommonNews("活动已过期");
            return;
        }
        braleTecCommonData.video_Type = "xinRenHaoLi";
        braleTecCommonData.video_Type_cn = "新人豪礼";
        CallBack callBack = new CallBack(() =>
        {
            //广告回调
            braleTecDayMissonData.addDay_MissonData("shipin");
            MenuManager.Instance.NewPlayerGift.GetComponent<NewPlayerGift>().switchDay_misson();
        });
        AsMgr.ins.showVideoAd(callBack);
    }

    /// <summary>
    /// After the same day check, it only hides the NewPlayerGift window; toShare does exactly the
    /// same.
    /// </summary>
    public void toPass()
    {
        if (itemData.day < braleTecData.getMissonDay() + 1)
        {
            MenuManager.Instance.ShowCommonNews("活动已过期");
            return;
        }

        MenuManager.Instance.NewPlayerGift.SetActive(false);
    }
    public void toShare()
    {
        if (itemData.day < braleTecData.getMissonDay() + 1)
        {
            MenuManager.Instance.ShowCommonNews("活动已过期");
            return;
        }

        MenuManager.Instance.NewPlayerGift.SetActive(false);
    }
    /// <summary>
    /// Branches on itemData.type after the day check; any type other than zuanpan, fuli and
    /// linghongbao does nothing.
    /// </summary>
    public void toFisish()
    {
        if (itemData.day < braleTecData.getMissonDay() + 1)
        {
            MenuManager.Instance.ShowCommonNews("活动已过期");
            return;
        }

        if (itemData.type == "zuanpan")
        {
            MenuManager.Instance.turnTableWindow.SetActive(true);
            MenuManager.Instance.NewPlayerGift.SetActive(false);
        }
        else if (itemData.type == "fuli")
        {
            if (AsMgr.ins) AsMgr.ins.statisticalYMEvents("haoli_click", "1");
            // fuli shows one notice when GetFuliTime is 0 or less and another while
            // GetFuli_waitTime is still positive; ClickRewardWindow opens only when both checks
            // pass.
            if (braleTecFuliData.GetFuliTime() <= 0)
            {
                MenuManager.Instance.ShowCommonNews("请明天再来");
                return;
            }

            if (braleTecFuliData.GetFuli_waitTime() > 0)
            {
                MenuManager.Instance.ShowCommonNews("活动尚未开始");
                return;
            }

            MenuManager.Instance.ClickRewardWindow.SetActive(true);
            MenuManager.Instance.NewPlayerGift.SetActive(false);
        }
        else if (itemData.type == "linghongbao")
        {
            if (braleTecQuickRedPackData.GetQuickRedPackTime() <= 0)
            {
                MenuManager.Instance.ShowCommonNews("请明天再来");
                return;
            }

            if (braleTecQuickRedPackData.GetQuickRedPack_waitTime() > 0)
            {
                MenuManager.Instance.ShowCommonNews("活动尚未开始");
                return;
            }

            // popoCash is computed only while it is 0, so a pending amount is reused; a new one is
            // calculationCash passed through saveLineCash and multiplied by getCashPower.
            if (braleTecCommonData.popoCash == 0)
            {
                braleTecCommonData.popoCash = braleTecData.saveLineCash(braleTecData.calculationCash());
                braleTecCommonData.popoCash *= braleTecData.getCashPower();
            }

            OpenRedPackWindowData openRedPackWindowData = new OpenRedPackWindowData();
            openRedPackWindowData.name = "领红包";
            openRedPackWindowData.isDouble = false;
            // Each click adds a request to myOpenRedPackWindowData, but the window is opened here
            // only when the list holds just this one; with an earlier entry present the list grows
            // to 2 and nothing opens.
            braleTecCommonData.myOpenRedPackWindowData.Add(openRedPackWindowData);
            if (braleTecCommonData.myOpenRedPackWindowData.Count < 2)
            {
                MenuManager.Instance.redPackCashWindow.SetActive(true);
            }
        }

    }

    /// <summary>
    /// This handler has no day check. It passes activty to addMissonSpeed, switches straight to
    /// btnStop, and records day and order through MissonCompelet.
    /// </summary>
    public void toReceive()
    {
        MenuManager.Instance.ShowCommonNews("任务完成");
        braleTecData.addMissonSpeed(itemData.activty);
        bool isIn = true;
        btnStop.gameObject.SetActive(isIn);
        btnGetMisson.gameObject.SetActive(!isIn);
        braleTecData.MissonCompelet(itemData.day, itemData.order);
    }
    /// <summary>
    /// Shows a notice only and changes no state.
    /// </summary>
    public void isCompelet()
    {
        MenuManager.Instance.ShowCommonNews("任务奖励已经领取");
    }
}
