using UnityEngine;
using UnityEngine.UI;

public class walletVideoTipsWindow : MonoBehaviour
{


    public Text lbDescribe;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows the required ad count first and the current count second; the parameter order is the
    /// other way round.
    /// </summary>
    public void SetDescribe(int nowADNum, int MaxADNum)
    {
        lbDescribe.text = "需累积观看视频广告<color=#EB564F>" + MaxADNum + "次</color>，当前次数<color=#EB564F>" + nowADNum + "次</color>.";
    }


}
