// Stand-in of the Unity engine (not Unity's code): the value types, time, input, logging, audio,
// JSON and application members that the scripts use, and EngineHost, the host-side switch that
// runs frames, pauses and quits. See README.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Host side (no Unity name): runs frames, pauses, quits and resets the stand-in.</summary>
    public static class EngineHost
    {
        public static float FrameTime = 0.02f;
        public static bool Reachable = true;

        /// <summary>Builds a scene's objects without messages, then wakes them all, as a scene load does.</summary>
        public static void Build(Action build)
        {
            Engine.hold++;
            try { build(); }
            finally { Engine.hold--; }
            Engine.RefreshAll();
        }

        public static void Frame() => Engine.Frame(FrameTime);
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void Seconds(float t) { for (float s = 0; s < t - 1e-4f; s += FrameTime) Frame(); }

        /// <summary>Runs frames until done() holds, giving web requests real time to answer.</summary>
        public static bool RunUntil(Func<bool> done, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                if (Engine.operations.Count > 0) System.Threading.Thread.Sleep(2);
                Frame();
            }
            return done();
        }

        public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);
        public static void Quit() { Broadcast("OnApplicationQuit"); PlayerPrefs.Save(); }

        static void Broadcast(string message, params object[] args)
        {
            foreach (GameObject g in Engine.objects.ToList())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                    if (b.awoken) Engine.Send(b, message, args);
        }

        public static void Reset()
        {
            Engine.Reset();
            PlayerPrefs.Clear();
            Debug.lines.Clear();
            SdkActivity.Reset();
            SceneManagement.SceneManager.Reset();
            Reachable = true;
        }

        public static IReadOnlyList<string> Log => Debug.lines;
    }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public static class Debug
    {
        internal static readonly List<string> lines = new List<string>();
        public static void Log(object message) { lines.Add("" + message); Console.WriteLine(message); }
        public static void LogError(object message) { lines.Add("" + message); Console.Error.WriteLine(message); }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    }

    public enum KeyCode { A }
    public static class Input
    {
        /// <summary>
        /// Always false in this stub, unlike Unity, which returns true in the frame the key is
        /// released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => false;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string dataPath => Environment.GetEnvironmentVariable("UNITY_DATA_PATH")
            ?? System.IO.Path.Combine(AppContext.BaseDirectory, "Assets");
        public static NetworkReachability internetReachability
            => EngineHost.Reachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        /// <summary>
        /// Uses System.Text.Json, which also writes public properties, unlike Unity's JsonUtility,
        /// which writes only serializable fields.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here, while Unity keeps it in the attribute's header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        /// <summary>
        /// A struct with no fields here, unlike Unity, whose identity rotation is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), 1.1E-44f);

        /// <summary>The critically damped spring Unity documents for SmoothDamp.</summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float dt = Time.deltaTime;
            smoothTime = Math.Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime, x = omega * dt;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target;
            float temp = (currentVelocity + omega * change) * dt;
            currentVelocity = (currentVelocity - omega * temp) * exp;
            float output = target + (change + temp) * exp;
            if (target - current > 0f == output > target) { output = target; currentVelocity = (output - target) / dt; }
            return output;
        }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public class Canvas : Behaviour { }
    public class Camera : Behaviour { }
    public class Animator : Behaviour { public float speed = 1; }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        /// <summary>
        /// Only logs the clip name here, while Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Debug.Log("AudioSource.PlayOneShot " + clip?.name);
    }

    /// <summary>Screen points are canvas points here: one overlay canvas, no camera.</summary>
    public static class RectTransformUtility
    {
        /// <summary>
        /// The camera, scale and rotation are ignored and the result is always true, while Unity
        /// returns false when the point cannot be projected onto the rectangle's plane.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.position;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            var c = new Vector3[4];
            rect.GetWorldCorners(c);
            return screenPoint.x >= c[0].x && screenPoint.x <= c[2].x && screenPoint.y >= c[0].y && screenPoint.y <= c[2].y;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        /// <summary>
        /// Logs and always returns true here, while Unity returns false when the exposed parameter
        /// is not found.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            Debug.Log("AudioMixer.SetFloat " + name + " " + value);
            return true;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        /// <summary>The calls a prefab file names (script and method), run before the listeners as Unity does.</summary>
        internal readonly List<(Component target, string method)> persistent = new List<(Component, string)>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (var (target, method) in persistent) target.GetType().GetMethod(method).Invoke(target, null);
            foreach (UnityAction call in calls.ToList()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Unity's event-system namespace, imported by GameWinWindow; nothing in it is called.</summary>
    public class EventSystem : Behaviour { }
}

namespace UnityEngine.Rendering
{
    /// <summary>Unity's rendering namespace, imported by AsMgr and NetMgr; nothing in it is called.</summary>
    public enum ShadowCastingMode { Off, On }
}
