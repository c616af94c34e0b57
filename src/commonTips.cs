/*
 * Shows a message, then deactivates its own object two seconds later so MenuManager can reuse it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 通用提示气泡：显示文字，两秒后隐藏以便再次使用
/// </summary>
public class commonTips : MonoBehaviour
{
    public Text lbNews;

    public void showNews(string news)
    {
        lbNews.text = news;
        Invoke("hideNews", 2f);
    }

    private void hideNews()
    {
        gameObject.SetActive(false);
    }
}
