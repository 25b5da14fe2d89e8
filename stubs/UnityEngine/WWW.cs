// Stand-in for the Unity engine's WWW: no request leaves this machine. The setting UNITY_WEB_BASE (for
// example http://127.0.0.1:8080) points every request at a local address, keeping the URL's path and
// query; without it the request ends in a network error, as offline.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    static class LocalWeb
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        internal static Task<HttpResponseMessage> Get(string url, out string error)
        {
            error = null;
            var root = Environment.GetEnvironmentVariable("UNITY_WEB_BASE");
            if (string.IsNullOrEmpty(root)) { error = "Cannot resolve destination host"; return null; }
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) { error = "Malformed URL"; return null; }
            return client.GetAsync(root.TrimEnd('/') + uri.PathAndQuery);
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Task<HttpResponseMessage> request;
        string failure;
        bool finished;
        readonly int startFrame = Time.frameCount;

        public WWW(string url)
        {
            this.url = url;
            request = LocalWeb.Get(url, out failure);
            finished = request == null;
        }

        public string url { get; private set; }
        // As over a network, the answer comes in a later frame at the soonest.
        public bool isDone { get { Poll(); return finished && Time.frameCount > startFrame; } }
        public string error { get { Poll(); return failure; } }
        public override bool keepWaiting { get { return !isDone; } }
        public void Dispose() { }

        void Poll()
        {
            if (finished || !request.IsCompleted) return;
            finished = true;
            if (request.IsFaulted || request.IsCanceled) { failure = "Cannot connect to destination host"; return; }
            var response = request.Result;
            if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
        }
    }
}
