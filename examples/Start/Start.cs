// The example: plays the host's part for the first scene (an AsMgr object and the loading screen),
// runs frames through the engine stand-in, prints what the player sees, taps the login button when it
// shows, and ends when the "game" scene is active.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Start
{
    /// <summary>The first scene's objects, as the scene holds them: AsMgr, and the loading screen with its login button.</summary>
    public static loading BuildScene()
    {
        loading screen = null;
        EngineHost.Build(() =>
        {
            new GameObject("AsMgr").AddComponent<AsMgr>();
            screen = new GameObject("loading").AddComponent<loading>();
            screen.progressBackground = new GameObject("progressBackground");
            screen.progress = screen.progressBackground.AddComponent<Image>();
            screen.Authorization = new GameObject("Authorization");
            screen.Authorization.AddComponent<Button>().onClick.AddListener(screen.onAuthorization);
            screen.btnAgreement = new GameObject("btnAgreement");
            screen.agreementWindow = new GameObject("agreementWindow");
            screen.agreementContent = new GameObject("agreementContent").transform;
            screen.agreementContent.SetParent(screen.agreementWindow.transform);
        });
        return screen;
    }

    public static void Main()
    {
        loading screen = BuildScene();

        float bar = -1;
        bool tapped = false;
        var tips = new System.Collections.Generic.HashSet<commonTips>();
        for (int frame = 0; SceneManager.GetActiveScene().name != "game"; frame++)
        {
            if (frame > 5000) throw new TimeoutException("the game scene never became active");
            EngineHost.Frame();
            if (screen && screen.progressBackground.activeSelf && screen.progress.fillAmount != bar)
                Console.WriteLine("[loading bar] " + (int)((bar = screen.progress.fillAmount) * 100) + "%");
            for (int i = 0; screen && i < screen.transform.childCount; i++)
            {
                commonTips tip = screen.transform.GetChild(i).GetComponent<commonTips>();
                if (tip.gameObject.activeSelf && tips.Add(tip)) Console.WriteLine("[tip] " + tip.lbNews.text);
            }
            if (screen && screen.Authorization.activeSelf && !tapped)
            {
                Console.WriteLine("[login panel shown, agreement button " + (screen.btnAgreement.activeSelf ? "shown" : "hidden") + "] tapping login");
                tapped = true;
                screen.Authorization.GetComponent<Button>().onClick.Invoke();
            }
        }
        Console.WriteLine("[active scene] " + SceneManager.GetActiveScene().name + ", player " + braleTecData.myUserInfo().nickName);
    }
}
