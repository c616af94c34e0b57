/*
 * Rewrites a tip label every frame depending on whether withdrawal index 6 has been recorded.
 */
using UnityEngine;
using UnityEngine.UI;

public class btSceneWorking : MonoBehaviour
{
    public Text lbTips;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Zero means no withdrawal is recorded for index 6, which shows the smaller amount.
        if(braleTecTixianData.getMyTixianData(6) == 0)
        {
            lbTips.text = "可领取0.3元";
        }
        else
        {
            lbTips.text = "可领取2元";
        }
    }
}
