using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine stand-in, empty saves and the game's statics as they start.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        EngineHost.Reset();
        foreach (Type t in new[] { typeof(braleTecCommonData), typeof(BraleTecWorkData), typeof(braleTecCashVidoeConditionData), typeof(braleTecData) })
            t.TypeInitializer.Invoke(null, null);
        braleTecData.loading_UserData();
        Sy_JsonData.loading_jsonData();
        Sy_WorkJsonData.loading_jsonData();
    }

    protected static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        go.transform.SetParent(parent);
        return go;
    }

    protected static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
        => Obj(name, parent, active).AddComponent<T>();

    protected static Text Label(string name, Transform parent) => Add<Text>(name, parent);

    /// <summary>The main screen's hub with the windows a test names, each hidden, as the scene holds them.</summary>
    protected static MenuManager Menu()
    {
        MenuManager menu = Add<MenuManager>("MenuManager");
        foreach (var f in typeof(MenuManager).GetFields())
            if (f.FieldType == typeof(GameObject)) f.SetValue(menu, Obj(f.Name, null, false));
        return menu;
    }

    protected static string LastTip(MenuManager menu)
    {
        Transform t = menu.transform.GetChild(menu.transform.childCount - 1);
        for (int i = 0; i < menu.transform.childCount; i++)
            if (menu.transform.GetChild(i).gameObject.activeSelf) t = menu.transform.GetChild(i);
        return t.GetComponent<commonTips>().lbNews.text;
    }
}
