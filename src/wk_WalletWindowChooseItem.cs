/*
 * Data-only component holding the level for one wallet-window choice.
 */
using UnityEngine;

public class wk_WalletWindowChooseItem : MonoBehaviour
{
    public int level;//需要的钱包等级
}
