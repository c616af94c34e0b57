/*
 * Exposes the level-end win and fail windows through a static Instance set in Awake, and shows
 * each one by activating it.
 */
using UnityEngine;

/// <summary>
/// 关卡结束的窗口：通关窗口和失败窗口
/// </summary>
public class GameEvent : MonoBehaviour
{
    public static GameEvent Instance;
    public GameObject winWindow;//GameWinWindow
    public GameObject failWindow;//MenuFailed

    void Awake()
    {
        Instance = this;
    }

    public void ShowWin()
    {
        winWindow.SetActive(true);
    }

    public void ShowFail()
    {
        failWindow.SetActive(true);
    }
}
