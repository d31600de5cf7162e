// Stand-in for the Unity engine (UnityEngine.Networking.UnityWebRequest): requests over files and the loopback, finished from the frame loop.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];

        public string text
        {
            get { return Encoding.UTF8.GetString(data); }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
        private Task<WebResult> _task;
        private UnityWebRequestAsyncOperation _operation;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET");
        }

        public string url { get; set; }

        public string method { get; set; }

        public int timeout { get; set; }

        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();

        public bool isDone { get; private set; }

        public string error { get; private set; }

        public long responseCode { get; private set; }

        public void SetRequestHeader(string name, string value)
        {
            _headers[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            _operation = new UnityWebRequestAsyncOperation { webRequest = this };
            _task = WebFetch.Start(url, method, null, _headers, timeout);
            Host.OnFrame += Poll;
            return _operation;
        }

        private void Poll()
        {
            if (!_task.IsCompleted)
            {
                return;
            }
            Host.OnFrame -= Poll;
            WebResult result = _task.Result;
            if (downloadHandler != null)
            {
                downloadHandler.data = result.data;
            }
            error = result.httpError ? "HTTP/1.1 " + result.error : result.error;
            responseCode = result.responseCode;
            isDone = true;
            _operation.Finish();
        }

        public void Dispose()
        {
            if (_task != null && !isDone)
            {
                Host.OnFrame -= Poll;
            }
        }
    }
}
