/*
 * Shows one signin tier's requirement and runs its signin action. UpdataData runs on enable and
 * after each signin. It shows the level requirement until showLevel - 1 reaches the rule's level,
 * then login-day progress, and hides BtnSignin each time.
 */
using UnityEngine;
using UnityEngine.UI;

public class wallet_signinItem : MonoBehaviour
{
    public int id;

    public Text lbDay;
    public GameObject BtnSignin;

    private int oldDay;
    private int nowDay;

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

        UpdataData();
    }

    private void UpdataData()
    {
        CashRuleData _cashRuleData = braleTecCashRuleData.GetData(id);

        if (_cashRuleData.level > (braleTecData.showLevel - 1))
        {
            lbDay.text = "需通关第<color=#EB564F>" + (_cashRuleData.level) + "</color>关";
        }
        else
        {
            lbDay.text = "需登录" + _cashRuleData.sign_day + "天 <color=#EB564F>(" + braleTecData.getMissonDay() + "/" + _cashRuleData.sign_day + ")</color>";
        }

        BtnSignin.SetActive(false);
    }

    /// <summary>
    /// When today() returns 2, the signin is recorded only in the video ad callback, and nothing
    /// happens if AsMgr.ins is absent; any other value records it at once. UpdataData follows in
    /// both paths.
    /// </summary>
    public void Signin()
    {
        if (braleTecSigninData.today() == 2)
        {
            if (AsMgr.ins)
            {
                CallBack callBack = new CallBack(() =>
                {
                    //广告回调
                    braleTecSigninData.signinCompete();
                    UpdataData();
                });
                AsMgr.ins.showVideoAd(callBack);
            }
        }
        else
        {
            braleTecSigninData.signinCompete();
            UpdataData();
        }
    }
}
