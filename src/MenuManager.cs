/*
 * Main-menu hub reached through the static Instance set in Awake: it holds the menu windows for
 * other scripts, shows tip bubbles and opens the video-count tips window. Tip bubbles are this
 * object's children, reused while inactive and otherwise loaded from a prefab.
 */
using UnityEngine;

/// <summary>
/// 主界面的窗口管理：各窗口的引用、通用提示气泡、视频提示窗口
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static MenuManager Instance;
    public GameObject cashWindow;
    public GameObject redPackCashWindow;
    public GameObject Loading;
    public GameObject hrWalletWindow;
    public GameObject WalletWindow;
    public GameObject NewPlayerGift;
    public GameObject turnTableWindow;
    public GameObject ClickRewardWindow;
    public GameObject walletDataWindow;
    public GameObject walletExplainWindow;
    public GameObject authorizationWindow;
    public GameObject signinWindow;
    public GameObject chooseLevelWindow;
    public GameObject miniWalletWindow;
    public GameObject NeiDaoWindow;
    public GameObject LogoffWindow;
    public GameObject videoTipsWindow;

    void Awake()
    {
        Instance = this;
    }

    //弹出通用提示气泡
    public void ShowCommonNews(string news)
    {
        GameObject tips = null;
        // Every child is treated as a tip bubble: the first inactive one is reactivated and the
        // loop stops, and a bubble deactivates itself after its message, which returns it to this
        // pool.
        for (int i = 0; i < transform.childCount && tips == null; i++)
        {
            if (!transform.GetChild(i).gameObject.activeSelf)
            {
                tips = transform.GetChild(i).gameObject;
                tips.SetActive(true);
            }
        }
        if (tips == null)
        {
            // When no child is free, a new bubble is parented here and reset to the local origin
            // and unit scale.
            tips = (GameObject)Instantiate(Resources.Load("Prefabs/commonTipsItem"), Vector3.zero, Quaternion.identity);
            tips.transform.SetParent(transform);
            tips.transform.localPosition = Vector3.zero;
            tips.transform.localScale = Vector3.one;
        }
        tips.GetComponent<commonTips>().showNews(news);
    }

    //视频次数不足的提示窗口
    public void showWalletVideoTipsWindow(int nowADNum, int MaxADNum)
    {
        videoTipsWindow.SetActive(true);
        videoTipsWindow.GetComponent<walletVideoTipsWindow>().SetDescribe(nowADNum, MaxADNum);
    }
}
