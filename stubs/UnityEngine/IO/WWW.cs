// Stand-in for the Unity engine (WWW): a download over files and the loopback; a coroutine waits on it until the transfer ends.
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, System.IDisposable
    {
        private readonly Task<WebResult> _task;
        private Texture2D _texture;

        public WWW(string url)
        {
            _task = WebFetch.Start(url);
        }

        public override bool keepWaiting
        {
            get { return !_task.IsCompleted; }
        }

        private WebResult Result
        {
            get { return _task.IsCompleted ? _task.Result : null; }
        }

        public string error
        {
            get { return Result?.error; }
        }

        public byte[] bytes
        {
            get { return Result?.data ?? new byte[0]; }
        }

        public Texture2D texture
        {
            get
            {
                if (_texture == null && Result != null && Result.error == null)
                {
                    var tex = new Texture2D(2, 2);
                    if (tex.LoadImage(bytes))
                    {
                        _texture = tex;
                    }
                }
                return _texture;
            }
        }

        /// <summary>
        /// Cancels and frees nothing here, whereas Unity's Dispose aborts a download that is still
        /// running.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
