// Stand-in of the Unity engine (not Unity's code): UnityWebRequest really fetches (http(s) through
// HttpClient, file:// from disk) off the main thread, and is done on a later frame. See README.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        /// <summary>
        /// The readable flag is ignored here; in Unity it decides whether the texture keeps a
        /// CPU-side copy.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture => data == null ? null : new Texture2D(data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient();
        readonly string url;
        public DownloadHandler downloadHandler = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Task<byte[]> task = Task.Run(async () =>
            {
                if (url.StartsWith("file://")) return File.ReadAllBytes(new Uri(url).LocalPath);
                HttpResponseMessage res = await client.GetAsync(url);
                isHttpError = !res.IsSuccessStatusCode;
                return await res.Content.ReadAsByteArrayAsync();
            });
            var op = new UnityWebRequestAsyncOperation();
            op.tick = o =>
            {
                if (!task.IsCompleted) return;
                if (task.IsFaulted) isNetworkError = true;
                else downloadHandler.data = task.Result;
                o.progress = 1;
                o.isDone = true;
            };
            Engine.operations.Add(op);
            return op;
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, where it frees the request's native resources.
        /// </summary>
        public void Dispose() { }
    }
}
