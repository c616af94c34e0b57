/*
 * Shows the unlock steps of one wallet tier as a chain where each step appears only once the one
 * before is met. On enable, UpdataData_Work checks BraleTecWorkData.getLevel() against workLevel
 * and then the signin count. UpdataData builds a chain from this id's CashRuleData: levels passed,
 * login days, then video count. Both index the lists 0 to 2, so three texts and three images have
 * to be assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class wallet_ItemHr : MonoBehaviour
{
    /// <summary>
    /// In UpdataData it selects the CashRuleData row; in UpdataData_Work the previous tier, id - 1,
    /// is checked through getMyTixianData.
    /// </summary>
    public int id;

    public List<Text> lbMissonList;

    public List<Image> ImgMissonList;

    //需要钱包等级
    public int workLevel = 99;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    private void OnEnable()
    {
        UpdataData_Work();
    }

    private void UpdataData_Work()
    {
        lbMissonList[0].text = "需要钱包" + workLevel + "级(当前" + BraleTecWorkData.getLevel() + "级)";

        if (BraleTecWorkData.getLevel() < workLevel)
        {
            lbMissonList[1].gameObject.SetActive(false);
            lbMissonList[2].gameObject.SetActive(false);
            ImgMissonList[0].gameObject.SetActive(false);
            ImgMissonList[1].gameObject.SetActive(false);
            ImgMissonList[2].gameObject.SetActive(false);
            return;
        }

        ImgMissonList[0].gameObject.SetActive(true);
        // The second line appears only for tiers above 1 whose previous tier has a positive
        // getMyTixianData value.
        if (id > 1 && braleTecTixianData.getMyTixianData(id - 1) > 0)
        {
            lbMissonList[1].gameObject.SetActive(true);
        }
        else
        {
            lbMissonList[1].gameObject.SetActive(false);
        }

        lbMissonList[2].gameObject.SetActive(false);
        ImgMissonList[1].gameObject.SetActive(false);
        ImgMissonList[2].gameObject.SetActive(false);


        // If today's signin is not passed, the count drops by one, so signinDay 4 with isPass 0
        // reads as 3; at 0 or below the other text is shown.
        int signDay = braleTecData.mySigninData().signinDay;
        if (braleTecData.mySigninData().isPass == 0)
        {
            signDay--;
        }


        if (signDay > 0)
        {
            lbMissonList[1].text = "需完成7天签到(当前第" + signDay + "天)";
        }
        else
        {
            lbMissonList[1].text = "尚未签到";
        }

        // Below 7 counted days the chain stops here; from 7 on ImgMissonList[1] is shown.
        if (signDay < 7)
        {
            lbMissonList[2].gameObject.SetActive(false);
            ImgMissonList[1].gameObject.SetActive(false);
            ImgMissonList[2].gameObject.SetActive(false);
            return;
        }

        ImgMissonList[1].gameObject.SetActive(true);
        lbMissonList[2].gameObject.SetActive(false);
        ImgMissonList[2].gameObject.SetActive(false);
    }

    private void UpdataData()
    {
        CashRuleData _cashRuleData = braleTecCashRuleData.GetData(id);

        // Levels passed are showLevel - 1, so with showLevel 12 the line reads 11 over the rule's
        // level.
        lbMissonList[0].text = "-需通关第<color=#EB564F>" + (braleTecData.showLevel - 1) + "/" + _cashRuleData.level + "</color>关";

        if (_cashRuleData.level > (braleTecData.showLevel - 1))
        {
            lbMissonList[1].gameObject.SetActive(false);
            lbMissonList[2].gameObject.SetActive(false);
            ImgMissonList[0].gameObject.SetActive(false);
            ImgMissonList[1].gameObject.SetActive(false);
            ImgMissonList[2].gameObject.SetActive(false);
            return;
        }

        lbMissonList[1].gameObject.SetActive(true);
        ImgMissonList[0].gameObject.SetActive(true);
        lbMissonList[2].gameObject.SetActive(false);
        ImgMissonList[1].gameObject.SetActive(false);

        lbMissonList[2].gameObject.SetActive(false);
        ImgMissonList[2].gameObject.SetActive(false);

        lbMissonList[1].text = "-需登录<color=#EB564F>" + braleTecData.getMissonDay() + "/" + _cashRuleData.sign_day + "</color>天";

        if (braleTecData.getMissonDay() < _cashRuleData.sign_day)
        {
            lbMissonList[2].gameObject.SetActive(false);
            ImgMissonList[1].gameObject.SetActive(false);
            ImgMissonList[2].gameObject.SetActive(false);
            return;
        }

        lbMissonList[2].gameObject.SetActive(true);
        ImgMissonList[1].gameObject.SetActive(true);
        ImgMissonList[2].gameObject.SetActive(false);

        // The video target is read at PostCashID + (id - 1), so tier 1 uses PostCashID itself; the
        // third image lights once getVideoAD() reaches that target.
        lbMissonList[2].text = "-累计视频次数<color=#EB564F>" + braleTecData.getVideoAD() + "/" + braleTecCashRuleData.getNeeedCashVideo(braleTecCashRuleData.PostCashID + (id - 1)) + "</color>次";

        if (braleTecData.getVideoAD() >= braleTecCashRuleData.getNeeedCashVideo(braleTecCashRuleData.PostCashID + (id - 1)))
        {
            ImgMissonList[2].gameObject.SetActive(true);
        }
        else
        {
            ImgMissonList[2].gameObject.SetActive(false);
        }


    }
}
