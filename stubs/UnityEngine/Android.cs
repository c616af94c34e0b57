// Stand-in of the platform SDK (not the SDK's code): the Android activity behind AndroidJavaObject that
// holds the ad, WeChat login, statistics and tracking SDKs. Nothing is rebuilt: every Call is logged and
// kept, and answered from a JSON file of answers (SDK_ANSWERS, else sdk-answers.json beside this
// assembly) through UnitySendMessage on the next frame. See README.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            string arg = args.Length > 0 ? "" + args[0] : "";
            SdkActivity.Calls.Add((methodName, arg));
            Debug.Log("SDK " + methodName + "(" + arg + ")");
            if (SdkActivity.Answers.TryGetValue(methodName, out var a))
                SdkActivity.queue.Add(a);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
    }

    /// <summary>Host side (no Unity name): the calls that reached the SDK and the answers it gives.</summary>
    public static class SdkActivity
    {
        public class Answer { public string to { get; set; } public string call { get; set; } public string with { get; set; } }
        public static readonly List<(string method, string arg)> Calls = new List<(string, string)>();
        public static Dictionary<string, Answer> Answers = Load();
        internal static readonly List<Answer> queue = new List<Answer>();

        static Dictionary<string, Answer> Load()
        {
            string file = Environment.GetEnvironmentVariable("SDK_ANSWERS") ?? Path.Combine(AppContext.BaseDirectory, "sdk-answers.json");
            return JsonSerializer.Deserialize<Dictionary<string, Answer>>(File.ReadAllText(file));
        }

        /// <summary>Sets the answer to a method: UnitySendMessage(to, call, with); null removes it.</summary>
        public static void SetAnswer(string method, string to, string call, string with)
        {
            if (call == null) Answers.Remove(method);
            else Answers[method] = new Answer { to = to, call = call, with = with };
        }

        internal static void Deliver()
        {
            foreach (Answer a in queue.ToArray())
            {
                queue.Remove(a);
                GameObject.Find(a.to)?.SendMessage(a.call, a.with);
            }
        }

        internal static void Reset()
        {
            Calls.Clear();
            queue.Clear();
            Answers = Load();
        }
    }
}
