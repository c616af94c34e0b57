/*
 * Day-tab button: init stores its id and makes a click report that id through the callback, and
 * setButtton shows the highlight only when the given day equals the id.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 任务天数的切换按钮
/// </summary>
public class btnDay : MonoBehaviour
{
    public GameObject isChoose;
    private int id;
    private CallBack<int> _cb;

    public void init(int id, CallBack<int> cb)
    {
        this.id = id;
        _cb = cb;
        GetComponent<Button>().onClick.AddListener(() =>
        {
            _cb(this.id);
        });
    }

    public void setButtton(int day)
    {
        isChoose.SetActive(id == day);
    }
}
