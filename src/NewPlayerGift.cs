/*
 * Newcomer mission panel with a day selector. Start reads the reached day from getMissonDay,
 * capped at the last day button, and loads all missions. It binds each btnDay to
 * switchDayMissonData and fills the list for that day. Switching by button or arrow refuses days
 * not yet reached. switchDay_misson reuses existing child rows, creates missing ones from
 * Prefabs/MissonItem and hides the rest. Update redraws the withdrawal progress bar every frame.
 */
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新手引导的任务模块
/// </summary>
public class NewPlayerGift : MonoBehaviour {
    public Text lbProgress;// 展示提现进度
    public Image missonProgress;//提现进度
    public Transform dayLine;//提现天数指示物
    public List<btnDay> btnDayList;//初始化指示器列表

    private List<missonData> myMissonData = new List<missonData>();
    public Transform MissonView_Contect;
    public int day = 1;
    public Button btnClose;
    public GameObject _missonItem;
    
    void Start () {
        // day is a zero-based index, clamped so it never points past btnDayList.
        day = braleTecData.getMissonDay();
        if (day > btnDayList.Count - 1)
            day = btnDayList.Count - 1;//天数锁定
        myMissonData = Sy_JsonData.GetMissonDataList();
        for (int i=0;i< btnDayList.Count;i++)
        {
            btnDayList[i].init(i, switchDayMissonData);
            btnDayList[i].setButtton(day);
        }
        resetDayLinePos(day);
        switchDay_misson();
    }
    void OnEnable()
    {
        switchDay_misson();
    }

    // Update is called once per frame
    void Update () {
        SetMissonProgress();
    }
    /// <summary>
    /// 设置提现进度条
    /// </summary>
    private void SetMissonProgress()
    {
        int missonProgressNum = braleTecData.getMissonSpeed();
        lbProgress.text = "提现进度：" + (missonProgressNum);

        // The bar fills in three stages: 0 to 0.38 up to Pass1, 0.38 to 0.94 between Pass1 and
        // Pass2, and value/Pass2*0.94 at or above Pass2. For example, with Pass1 10 and Pass2 30,
        // a progress of 20 gives 10/20*0.56+0.38 = 0.66.
        if (missonProgressNum <= braleTecCommonData.missonProgress_Pass1)
            missonProgress.fillAmount = (float)(missonProgressNum) / braleTecCommonData.missonProgress_Pass1*0.38f;
        else if (missonProgressNum >= braleTecCommonData.missonProgress_Pass2)
            missonProgress.fillAmount = (float)(missonProgressNum) / braleTecCommonData.missonProgress_Pass2*0.94f;
        else
        {
            int progress = missonProgressNum - braleTecCommonData.missonProgress_Pass1;
            missonProgress.fillAmount = (float)(progress) / (braleTecCommonData.missonProgress_Pass2 - braleTecCommonData.missonProgress_Pass1)*0.56f+0.38f;
        }
    }
    //左右指示器切换，来回切换
    public void switchDayMissonData_LR(bool isLeft)
    {
        // The arrows clamp to days 0 to 6 whatever the length of btnDayList.
        int dayId = day;
        if (isLeft == true)
        {
            if (dayId > 0)
                dayId--;
        }
        else
        {
            if (dayId < 6)
                dayId++;
        }
        // The day line moves even when the target day is not reached yet, while day and the list
        // stay as they were.
        resetDayLinePos(dayId);
        if (dayId > braleTecData.getMissonDay())
            return;
        day = dayId;
        for (int i = 0; i < btnDayList.Count; i++)
        {
            btnDayList[i].setButtton(day);
        }
        switchDay_misson();
    }
    private void switchDayMissonData(int dayID)
    {
        // Days past getMissonDay show a message instead of switching.
        if (dayID > braleTecData.getMissonDay())
        {
            MenuManager.Instance.ShowCommonNews("活动未开始");
            return;
        }
        day = dayID;
        for (int i = 0; i < btnDayList.Count; i++)
        {
            btnDayList[i].setButtton(day);
        }
        resetDayLinePos(day);
        switchDay_misson();
    }
    private void resetDayLinePos(int dayID)
    {
        // x is -133 per day for days 0 to 2 and stays at -266 from day 3 on, e.g. day 1 gives
        // -133.
        if (dayID < 3)
        {
            Vector2 lineAnc = dayLine.GetComponent<RectTransform>().anchoredPosition;
            lineAnc.x = -133 * dayID;
            dayLine.GetComponent<RectTransform>().anchoredPosition = lineAnc;
        }
        else
        {
            Vector2 lineAnc = dayLine.GetComponent<RectTransform>().anchoredPosition;
            lineAnc.x = -266;
            dayLine.GetComponent<RectTransform>().anchoredPosition = lineAnc;
        }
    }

    public void switchDay_misson()
    {
        int nowCount = MissonView_Contect.childCount;
        List<missonData> thisDay_missonData = new List<missonData>();
        for (int i = 0; i < myMissonData.Count; i++)
        {
            // Mission data counts days from 1, while day counts from 0, so day 0 lists missions
            // whose day is 1.
            if (day + 1 == myMissonData[i].day)
            {
                thisDay_missonData.Add(myMissonData[i]);
            }
        }
        for (int i = 0; i < thisDay_missonData.Count; i++)
        {
            // Existing children are reused and re-initialised before any new one is created.
            if (i < nowCount)
            {
                MissonView_Contect.GetChild(i).GetComponent<UIMissonItem>().InitMissonItem(day, thisDay_missonData[i]);
                MissonView_Contect.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                // New rows come from Resources and are active once created; they are placed at
                // local zero with unit scale under the list.
                GameObject newItem = Instantiate(Resources.Load("Prefabs/MissonItem"), Vector3.zero, Quaternion.identity) as GameObject;
                newItem.transform.SetParent(MissonView_Contect);
                newItem.transform.localPosition = Vector3.zero;
                newItem.transform.localScale = Vector3.one;
                newItem.GetComponent<UIMissonItem>().InitMissonItem(day, thisDay_missonData[i]);
            }
        }
        // Extra rows from a longer earlier day are hidden, not destroyed.
        for (int i = thisDay_missonData.Count; i < nowCount; i++)
        {
            MissonView_Contect.GetChild(i).gameObject.SetActive(false);
        }
    }
    public void GotoTixian()
    {
        //统计提现引导点击量
        if (AsMgr.ins)
            AsMgr.ins.statisticalYMEvents("haoli_tixian_click", "1");

        MenuManager.Instance.WalletWindow.SetActive(true);
    }
}
