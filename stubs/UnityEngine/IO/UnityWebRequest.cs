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
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        private Task<WebResult> _task;
        private UnityWebRequestAsyncOperation _operation;

        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();

        public bool isDone { get; private set; }

        public string error { get; private set; }

        public long responseCode { get; private set; }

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
