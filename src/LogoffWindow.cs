/*
 * Logs the player out. logOff starts a coroutine that loads the "menu" scene in the background
 * with activation held back. Meanwhile it clears the user info and every PlayerPrefs key, waits
 * for the load to reach 0.9, then lets the scene activate. continueGame only closes the window
 * through AnimationManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoffWindow : MonoBehaviour {
    private AsyncOperation asyncOperation;
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void continueGame()
    {
        transform.GetComponent<AnimationManager>().CloseMenu();
    }
    public void logOff()
    {
        StartCoroutine(loadScene());
    }
    IEnumerator loadScene()
    {
        //在按下切换按钮时，异步加载准备要加载的场景
        asyncOperation = SceneManager.LoadSceneAsync("menu");
        // With activation held back, progress stops at 0.9 and isDone stays false, so the loop
        // below exits on the progress check.
        asyncOperation.allowSceneActivation = false;
        braleTecData.ClearUserInfo();
        yield return new WaitForSeconds(0.1f);
        PlayerPrefs.DeleteAll();
        while (!asyncOperation.isDone && asyncOperation.progress < 0.9f)
        {
            yield return null;
        }

        // DeleteAll has already removed every key, so this check only matters if dataUrl is
        // written again during the waits.
        if (PlayerPrefs.HasKey(braleTecData.dataUrl))
        {
            PlayerPrefs.DeleteKey(braleTecData.dataUrl);
            yield return new WaitForSeconds(0.2f);
        }
            
        yield return new WaitForSeconds(0.1f);
        asyncOperation.allowSceneActivation = true;
    }
}
