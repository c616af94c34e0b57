using UnityEngine;
using UnityEngine.UI;

public class WalletDataItem : MonoBehaviour
{
    public Text lbType;
    public Text lbCash;
    public Text lbDataTime;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Negative amounts are shown with their own minus sign, and zero or positive ones get "+"
    /// added in front.
    /// </summary>
    public void setWalletData(walletData itemData)
    {
        lbType.text = itemData.type;
        lbDataTime.text = itemData.DataTime;
        if (itemData.cashNum < 0)
        {
            lbCash.text = braleTecData.powerUp_Cash(itemData.cashNum) + "";
        }
        else
        {
            lbCash.text = "+" + braleTecData.powerUp_Cash(itemData.cashNum) + "";
        }
    }
}
