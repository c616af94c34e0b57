using UnityEngine;

public class walletExplainWindow : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Closes this window through its AnimationManager before opening the logoff window.
    /// </summary>
    public void OpenLogOff()
    {
        transform.GetComponent<AnimationManager>().CloseMenu();
        MenuManager.Instance.LogoffWindow.SetActive(true);
    }
}
