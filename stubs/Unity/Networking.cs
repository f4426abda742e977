// Stand-in for Unity's web requests (UnityEngine.Networking.UnityWebRequest and UnityEngine.WWW),
// not Unity itself: real HTTP GETs. GAME_SERVER (host:port) sends the hosts that the game names
// (under .example) to the stand-in server on this machine.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Requests here give up after 10 seconds and then report a network error, whereas Unity's
        /// UnityWebRequest has no timeout unless its timeout property is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        HttpResponseMessage response;

        UnityWebRequest(string url)
        {
            this.url = url;
        }

        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Task task = Fetch();
            return new UnityWebRequestAsyncOperation { done = () => task.IsCompleted };
        }

        internal byte[] data { get; private set; }

        internal async Task Fetch()
        {
            try
            {
                response = await client.GetAsync(Route(url));
                data = await response.Content.ReadAsByteArrayAsync();
                downloadHandler.text = System.Text.Encoding.UTF8.GetString(data);
                isHttpError = !response.IsSuccessStatusCode;
                if (isHttpError)
                    error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }

        /// <summary>
        /// Points the game's named hosts at GAME_SERVER and escapes the query's value.
        /// </summary>
        static string Route(string url)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            int hostStart = url.IndexOf("://") + 3;
            int pathStart = url.IndexOf('/', hostStart);
            string host = url.Substring(hostStart, pathStart - hostStart).Split(':')[0];
            if (!string.IsNullOrEmpty(server) && host.EndsWith(".example"))
                url = url.Substring(0, hostStart) + server + url.Substring(pathStart);
            int query = url.IndexOf('?');
            int value = query < 0 ? -1 : url.IndexOf('=', query);
            if (value < 0)
                return url;
            return url.Substring(0, value + 1) + Uri.EscapeDataString(url.Substring(value + 1));
        }

        public void Dispose()
        {
            if (response != null)
                response.Dispose();
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Starts a GET on construction; texture reads the downloaded image's size.
    /// </summary>
    public class WWW : IDisposable
    {
        readonly Networking.UnityWebRequest request;
        readonly Task task;

        public WWW(string url)
        {
            this.url = url;
            request = Networking.UnityWebRequest.Get(url);
            task = request.Fetch();
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return task.IsCompleted; }
        }

        public Texture2D texture
        {
            get { return Texture2D.FromImage(request.isHttpError ? null : request.data, url.Substring(url.LastIndexOf('/') + 1)); }
        }

        public string error
        {
            get { return request.error; }
        }

        public void Dispose()
        {
            request.Dispose();
        }
    }
}
