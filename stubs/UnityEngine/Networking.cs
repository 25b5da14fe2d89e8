// Stand-in for the Unity engine's UnityEngine.Networking.UnityWebRequest: no request leaves this machine.
// The setting UNITY_WEB_BASE points every request at a local address (see WWW.cs); without it the request
// ends in a network error, as offline.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Sends a GET through LocalWeb; isDone polls the task and turns true only after it completes
    /// and a later frame begins, with failed starts or faulted tasks marking a network error.
    /// </summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : System.IDisposable
    {
        Task<HttpResponseMessage> request;
        int startFrame;
        string failure;
        bool finished, networkError;

        public UnityWebRequest(string url) { this.url = url; }
        public string url { get; set; }
        public long responseCode { get; private set; }
        public bool isDone { get { Poll(); return finished && Time.frameCount > startFrame; } }
        public bool isNetworkError { get { return isDone && networkError; } }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            startFrame = Time.frameCount;
            var address = url.Contains("://") ? url : "http://" + url;
            request = LocalWeb.Get(address, out failure);
            finished = networkError = request == null;
            return new UnityWebRequestAsyncOperation { webRequest = this, poll = () => isDone };
        }

        void Poll()
        {
            if (finished || request == null || !request.IsCompleted) return;
            finished = true;
            if (request.IsFaulted || request.IsCanceled) { networkError = true; failure = "Cannot connect to destination host"; return; }
            var response = request.Result;
            responseCode = (int)response.StatusCode;
            if (responseCode >= 400) failure = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
        }

        public void Dispose() { }
    }
}
