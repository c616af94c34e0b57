// Stand-in of the Unity engine (not Unity's code): scene loading. Scenes are not written: a load drops
// the current scene's objects (but those kept by DontDestroyOnLoad) and raises sceneLoaded, so that the
// host builds the new one. See README.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
        internal System.Action<AsyncOperation> tick;
        internal void Tick() => tick(this);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string active = "";
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName)
        {
            foreach (GameObject g in Engine.objects.Where(o => o.transform.parent == null && !o.keep).ToList())
                Engine.DestroyTree(g);
            active = sceneName;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        /// <summary>Progress reaches 0.9 over a few frames; the load then waits for allowSceneActivation.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            op.tick = o =>
            {
                if (o.progress < 0.9f) o.progress = System.Math.Min(0.9f, o.progress + 0.15f);
                else if (o.allowSceneActivation) { LoadScene(sceneName); o.progress = 1; o.isDone = true; }
            };
            Engine.operations.Add(op);
            return op;
        }

        internal static void Reset() { active = ""; sceneLoaded = null; }
    }
}
