// Stand-in for the Unity engine (the transport behind WWW): files and the loopback only; other hosts fail as when offline.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal sealed class WebResult
    {
        public byte[] data = new byte[0];
        public string error;
    }

    internal static class WebFetch
    {
        private static readonly HttpClient Client = new HttpClient();

        public static Task<WebResult> Start(string url)
        {
            string file = FilePath(url);
            if (file != null)
            {
                return Task.Run(() => ReadFile(file));
            }
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && (uri.Scheme == "http" || uri.Scheme == "https") && uri.IsLoopback)
            {
                return Task.Run(() => Get(uri));
            }
            return Task.FromResult(new WebResult { error = "Cannot resolve destination host" });
        }

        private static string FilePath(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                return Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ? uri.LocalPath : url.Substring(7);
            }
            return url.Contains("://") || !Path.IsPathRooted(url) ? null : url;
        }

        private static WebResult ReadFile(string path)
        {
            try
            {
                return new WebResult { data = File.ReadAllBytes(path) };
            }
            catch (Exception)
            {
                return new WebResult { error = "Cannot connect to destination host" };
            }
        }

        private static async Task<WebResult> Get(Uri uri)
        {
            try
            {
                using (HttpResponseMessage response = await Client.GetAsync(uri))
                {
                    var result = new WebResult
                    {
                        data = await response.Content.ReadAsByteArrayAsync()
                    };
                    if (!response.IsSuccessStatusCode)
                    {
                        result.error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                    return result;
                }
            }
            catch (OperationCanceledException)
            {
                return new WebResult { error = "Request timeout" };
            }
            catch (HttpRequestException)
            {
                return new WebResult { error = "Cannot connect to destination host" };
            }
        }
    }
}
