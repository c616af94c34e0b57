/*
 * Shows the cash gained as a label starting with + and formatted by braleTecData.powerUp_Cash,
 * then hides the banner one second later through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 顶部获得现金的提示
/// </summary>
public class TopCashUIMgr : MonoBehaviour
{
    public GameObject item;
    public Text lbCash;

    public void showItem(float addCash)
    {
        lbCash.text = "+" + braleTecData.powerUp_Cash(addCash);
        item.SetActive(true);
        Invoke("hideItem", 1f);
    }

    private void hideItem()
    {
        item.SetActive(false);
    }
}
