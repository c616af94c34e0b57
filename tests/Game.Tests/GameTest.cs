using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine stand-in, empty saves and the game's statics as they start.</summary>
public abstract class GameTest
{
    static readonly Dictionary<FieldInfo, object> statics = new[] { typeof(braleTecCommonData), typeof(BraleTecWorkData), typeof(braleTecCashVidoeConditionData), typeof(braleTecData), typeof(braleTecTixianData) }
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

    protected GameTest()
    {
        EngineHost.Reset();
        Server.Point("http://127.0.0.1:" + Server.FreePort());
        foreach (var s in statics)
            s.Key.SetValue(null, s.Value is IList ? Activator.CreateInstance(s.Value.GetType()) : s.Value);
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

    /// <summary>A window with its script and, under it, an object for each UI field the script declares, as the scene holds them.</summary>
    protected static T Window<T>(bool active = false, Action<T> wire = null) where T : MonoBehaviour
    {
        T w = null;
        EngineHost.Build(() =>
        {
            GameObject go = Obj(typeof(T).Name, null, active);
            w = go.AddComponent<T>();
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (f.FieldType == typeof(GameObject)) f.SetValue(w, Obj(f.Name, go.transform));
                else if (typeof(Transform).IsAssignableFrom(f.FieldType)) f.SetValue(w, Obj(f.Name, go.transform).transform);
                else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(w, Obj(f.Name, go.transform).AddComponent(f.FieldType));
            }
            wire?.Invoke(w);
        });
        return w;
    }

    /// <summary>The main screen's hub with the windows a test names, each hidden, as the scene holds them.</summary>
    protected static MenuManager Menu()
    {
        MenuManager menu = Add<MenuManager>("MenuManager");
        foreach (var f in typeof(MenuManager).GetFields())
            if (f.FieldType == typeof(GameObject)) f.SetValue(menu, Obj(f.Name, null, false));
        return menu;
    }
}

public static class Tips
{
    /// <summary>The text of the bubble that shows last under a tip host (loading, MenuManager).</summary>
    public static string Tip(this Component host)
    {
        string text = null;
        for (int i = 0; i < host.transform.childCount; i++)
            if (host.transform.GetChild(i).gameObject.activeSelf) text = host.transform.GetChild(i).GetComponent<commonTips>().lbNews.text;
        return text;
    }
}

/// <summary>The server stand-in on a free loopback port, with its own copy of the answers, and NetMgr pointed at it.</summary>
public sealed class Server : IDisposable
{
    readonly System.Net.HttpListener listener;
    readonly string answers = System.IO.Path.GetTempFileName();

    public Server()
    {
        System.IO.File.Copy(System.IO.Path.Combine(AppContext.BaseDirectory, "answers.json"), answers, true);
        int port = FreePort();
        listener = GameServer.Start(port, answers);
        Point("http://127.0.0.1:" + port);
        lock (GameServer.Requests) GameServer.Requests.Clear();
    }

    /// <summary>Points NET_URL and PUSH_URL at a base address (NetMgr reads NET_URL as it starts; a test sets it again).</summary>
    public static void Point(string baseUrl)
    {
        Environment.SetEnvironmentVariable("NET_URL", baseUrl + "/api/game/");
        Environment.SetEnvironmentVariable("PUSH_URL", baseUrl + "/server/public/push/data");
        typeof(NetMgr).GetField("NET_URL", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Environment.GetEnvironmentVariable("NET_URL"));
    }

    public static int FreePort()
    {
        var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public void Answer(string name, string json)
    {
        var all = System.Text.Json.Nodes.JsonNode.Parse(System.IO.File.ReadAllText(answers));
        all[name] = System.Text.Json.Nodes.JsonNode.Parse(json);
        System.IO.File.WriteAllText(answers, all.ToJsonString(new System.Text.Json.JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
    }

    public string[] Paths { get { lock (GameServer.Requests) return GameServer.Requests.ConvertAll(r => r.path).ToArray(); } }
    public string Body(string path) { lock (GameServer.Requests) return GameServer.Requests.FindLast(r => r.path == path).body; }

    public void Dispose()
    {
        listener.Close();
        System.IO.File.Delete(answers);
    }
}
