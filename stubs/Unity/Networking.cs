// Stand-in for UnityEngine.Networking: UnityWebRequest.Get as a real HTTP GET with Unity's three results.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly string url;
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        public Result result { get; private set; }
        public string error { get; private set; }

        UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

        /// <summary>The operation is done once the answer (or the failure) is in.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            Task.Run(async () =>
            {
                try
                {
                    // The response body is never read or kept, and the stub has no
                    // downloadHandler, whereas Unity's Get fills downloadHandler with the body.
                    using var response = await client.GetAsync(url, cancel.Token);
                    result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                    if (!response.IsSuccessStatusCode) error = $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}";
                }
                catch (Exception e)
                {
                    result = Result.ConnectionError;
                    error = e.Message;
                }
                op.isDone = true;
            });
            return op;
        }

        /// <summary>Aborts the request if it is still running.</summary>
        public void Dispose() { cancel.Cancel(); }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }
}
