/*
 * Lists wallet history rows each time the window is enabled and sets the version label. switchData
 * reuses existing children of the content transform for the first entries, instantiates the
 * WalletDataItem prefab for extra ones, and hides leftover children, so rows are never destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class walletDataWindow : MonoBehaviour
{
    public Transform walletDataView_Contect;
    public Text lbVersion;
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
        switchData();

        lbVersion.text = "当前版本" + braleTecCommonData.verson;
    }


    void switchData()
    {
        // The child count is taken before the loop, so rows created in this pass are not counted.
        // With 3 children and 5 entries, 3 rows are filled and 2 created; with 2 entries the third
        // child is hidden.
        int nowCount = walletDataView_Contect.childCount;
        List<walletData> itemData = braleTecWalletData.myWalleData();
        for (int i = 0; i < itemData.Count; i++)
        {
            if (i < nowCount)
            {
                walletDataView_Contect.GetChild(i).GetComponent<WalletDataItem>().setWalletData(itemData[i]);
                walletDataView_Contect.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                GameObject newItem = Instantiate(Resources.Load("Prefabs/WalletDataItem") as GameObject, Vector3.zero, Quaternion.identity);
                // SetParent keeps world position by default, so local position and scale are reset
                // afterwards to place the row at the parent's origin at unit scale.
                newItem.transform.SetParent(walletDataView_Contect);
                newItem.transform.localPosition = Vector3.zero;
                newItem.transform.localScale = Vector3.one;
                newItem.GetComponent<WalletDataItem>().setWalletData(itemData[i]);
            }

        }

        if (itemData.Count < nowCount)
        {
            for (int i = itemData.Count; i < nowCount; i++)
            {
                walletDataView_Contect.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
