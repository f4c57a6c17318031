// Plain stand-in for the Unity engine's web classes (WWW, WWWForm, UnityWebRequest): real HTTP requests.
// The setting MAKERGAME_SERVER (e.g. http://127.0.0.1:7788) sends every request to that server, keeping path and query.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal static class Http
    {
        /// <summary>
        /// Every request is cut off after 20 seconds and then reported through the catch below as a
        /// failed connection with status 0. In Unity, UnityWebRequest has no timeout by default and
        /// WWW has none.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        /// <summary>The address actually asked: the game server stand-in's when MAKERGAME_SERVER is set.</summary>
        internal static string Route(string url)
        {
            if (!url.Contains("://")) url = "http://" + url;
            string server = Environment.GetEnvironmentVariable("MAKERGAME_SERVER");
            if (string.IsNullOrEmpty(server)) return url;
            int start = url.IndexOf("://") + 3;
            int slash = url.IndexOf('/', start);
            return server.TrimEnd('/') + (slash < 0 ? "/" : url.Substring(slash));
        }

        /// <summary>Sends the request in the background; done(status, body, error) runs when it is answered.</summary>
        internal static void Send(string url, string method, byte[] body, Action<long, byte[], string> done)
        {
            Interlocked.Increment(ref Engine.pendingRequests);
            string target = Route(url);
            Task.Run(async () =>
            {
                try
                {
                    HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(method), target);
                    if (body != null)
                    {
                        req.Content = new ByteArrayContent(body);
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    }
                    HttpResponseMessage resp = await client.SendAsync(req);
                    byte[] data = await resp.Content.ReadAsByteArrayAsync();
                    int code = (int)resp.StatusCode;
                    done(code, data, code >= 400 ? code + " " + resp.ReasonPhrase : null);
                }
                catch (Exception e)
                {
                    done(0, new byte[0], "Cannot connect to destination host (" + e.GetBaseException().Message + ")");
                }
                finally { Interlocked.Decrement(ref Engine.pendingRequests); }
            });
        }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? throw new ArgumentNullException("value"))); }
        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (var f in fields)
                    sb.Append(sb.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public class WWW : IDisposable
    {
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }
        WWW(string url, byte[] post)
        {
            Http.Send(url, post == null ? "GET" : "POST", post, (code, data, error) => { m_Bytes = data; m_Error = error; m_Done = true; });
        }

        public bool isDone { get { return m_Done; } }
        public string error { get { return m_Error; } }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(m_Bytes); return t; } }
        /// <summary>
        /// Does nothing, unlike Unity, where disposing a WWW aborts a request still in progress.
        /// Here the request runs on, and its callback still fills the fields.
        /// </summary>
        public void Dispose() { }
    }

    public class AsyncOperation
    {
        internal Func<bool> m_Done = () => true;
        public bool isDone { get { return m_Done(); } }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public string url;
        public string method = "GET";
        public DownloadHandler downloadHandler;
        internal byte[] body;
        volatile bool m_Done;
        public long responseCode { get; private set; }
        public string error { get; private set; }

        public UnityWebRequest() { }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() }; }
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, "POST") { downloadHandler = new DownloadHandlerBuffer(), body = formData.data };
        }

        public bool isNetworkError { get { return m_Done && responseCode == 0; } }
        public bool isHttpError { get { return m_Done && responseCode >= 400; } }

        /// <summary>
        /// Each call sends the request again, whereas Unity throws InvalidOperationException when a
        /// UnityWebRequest is sent a second time.
        /// </summary>
        public AsyncOperation SendWebRequest()
        {
            Http.Send(url, method, body, (code, data, err) =>
            {
                responseCode = code;
                error = err;
                if (downloadHandler != null) downloadHandler.m_Data = data;
                m_Done = true;
            });
            return new AsyncOperation { m_Done = () => m_Done };
        }
        public AsyncOperation Send() { return SendWebRequest(); }
        public void Dispose() { }
    }

    public class DownloadHandler
    {
        internal byte[] m_Data = new byte[0];
        public byte[] data { get { return m_Data; } }
        public string text { get { return Encoding.UTF8.GetString(m_Data); } }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(m_Data); return t; } }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) { return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerTexture() }; }
    }
}
