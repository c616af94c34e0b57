// Stand-in of the game's server (not the server's code): a small HTTP server on 127.0.0.1 that answers
// POST /api/game/{gameSetting, userCash, gameCash, userVideo} and POST /server/public/push/data
// ("push") from a JSON file of answers by name, re-read on each request, and prints each request.
// Usage: GameServer PORT [ANSWERS_FILE]   (default: answers.json beside it). See README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

public static class GameServer
{
    public static readonly List<(string path, string body)> Requests = new List<(string, string)>();

    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args.Length > 1 ? args[1] : null);
        Console.WriteLine("GameServer listening on 127.0.0.1:" + args[0]);
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }

    public static HttpListener Start(int port, string answersFile = null)
    {
        answersFile = answersFile ?? Path.Combine(AppContext.BaseDirectory, "answers.json");
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new System.Threading.Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (Exception) { return; }
                Answer(ctx, answersFile);
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext ctx, string answersFile)
    {
        string path = ctx.Request.Url.AbsolutePath;
        string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
        lock (Requests) Requests.Add((path, body));
        Console.WriteLine("GameServer " + ctx.Request.HttpMethod + " " + path + " " + body);
        string name = path == "/server/public/push/data" ? "push"
            : path.StartsWith("/api/game/") ? path.Substring("/api/game/".Length) : null;
        JsonElement answers = JsonDocument.Parse(File.ReadAllText(answersFile)).RootElement;
        if (ctx.Request.HttpMethod == "POST" && name != null && answers.TryGetProperty(name, out JsonElement answer))
        {
            byte[] bytes = Encoding.UTF8.GetBytes(answer.GetRawText());
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
        else ctx.Response.StatusCode = 404;
        ctx.Response.Close();
    }
}
