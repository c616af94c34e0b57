/*
 * Shows progress toward the next withdrawable tier. Start recalculates the tier with CountNowLevel
 * and plays the pass animation. Every frame, Update copies NowPassLevel and NowPassCash from
 * braleTecCashVidoeConditionData into the labels and fills the bar with levels cleared over the
 * required level. GotoWallet opens the tier list window and logs a click event.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeedToTixIan : MonoBehaviour {
    
    public int NowPassLevel;
    public float NowPassCash;//现金数量
    public Text lbCash;
    public Text lbNeedLevel;
    public Image Press;
    public Text lbCashPass;
    public GameObject pass;//通过动画对象
    public Animator PassAni;//通过动画

    void Start () {
        //显示进度条进度
        braleTecCashVidoeConditionData.CountNowLevel();
        pass.SetActive(true);
        PassAni.speed = 1;
    }
	// Update is called once per frame
	void Update () {
        NowPassLevel = braleTecCashVidoeConditionData.NowPassLevel;
        NowPassCash = braleTecCashVidoeConditionData.NowPassCash;

        lbCash.text = "" + NowPassCash;
        lbNeedLevel.text = "通过第<color=#F4CF2E>" + NowPassLevel + "</color>关可提现";
        // Levels cleared over the required level, e.g. showLevel 6 and NowPassLevel 10 give 0.5;
        // Image.fillAmount clamps anything above 1.
        Press.fillAmount = (float)(braleTecData.showLevel - 1) / NowPassLevel;
        lbCashPass.text = "" + NowPassCash;

    }
    public void GotoWallet()
    {
        MenuManager.Instance.hrWalletWindow.SetActive(true);
        if (AsMgr.ins)
            AsMgr.ins.statisticalYMEvents("tixianyindao_click_finish", "1");
    }
}
