// Stands in for UnityEngine.Networking (UnityWebRequest, DownloadHandler(Buffer), UploadHandler(Raw)) and
// UnityEngine.WWW: real HTTP through System.Net.Http on a background task. Host names are mapped to addresses on this
// machine (UnityWebRequest.HostMap); a host that is neither mapped nor loopback is never called and fails as Unity
// reports an unresolvable host. The engine frame after a send waits for the answer (up to the timeout), so the frame
// a request completes on does not depend on the network's speed.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data;
        public string text => data == null ? string.Empty : Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler
    {
        internal byte[] data;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class UnityWebRequest : IDisposable
    {
        // STAND-IN CONTROL SURFACE (not Unity API): host name the game uses -> address on this machine, as
        // "127.0.0.1:5001" (plain http to that address) or a full "http://host:port". At first use the entries of the
        // environment variable STANDIN_HOSTS ("host=addr;host=addr") are added where the host is not set already.
        public static readonly Dictionary<string, string> HostMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        const int DefaultTimeoutSeconds = 30;
        static bool s_EnvRead;
        static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { UseProxy = false, AllowAutoRedirect = true })
        { Timeout = Timeout.InfiniteTimeSpan };

        readonly string m_Url;
        readonly string m_Method;
        readonly List<KeyValuePair<string, string>> m_Headers = new List<KeyValuePair<string, string>>();
        Task<Tuple<long, byte[], string>> m_Task;
        bool m_Sent;

        public UnityWebRequest(string url, string method) { m_Url = url; m_Method = method ?? "GET"; }

        public int timeout { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        /// <summary>
        /// isDone is internal in this stub, while Unity's UnityWebRequest exposes it publicly; here
        /// only the WWW class in this file reads it.
        /// </summary>
        internal bool isDone { get; private set; }

        public void SetRequestHeader(string name, string value)
        {
            if (m_Sent) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot modify headers");
            m_Headers.Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>
        /// Unity returns a UnityWebRequestAsyncOperation here, whose webRequest property leads back
        /// to the request. This stub returns a plain AsyncOperation without that link, so callers
        /// must keep their own reference to the request.
        /// </summary>
        public AsyncOperation SendWebRequest()
        {
            if (m_Sent) throw new InvalidOperationException("UnityWebRequest has already been sent");
            m_Sent = true;
            var op = new AsyncOperation();
            Uri target;
            string failure;
            if (!Map(m_Url, out target, out failure))
            {
                Debug.Log("UnityWebRequest " + m_Method + " " + m_Url + ": " + failure + " (stand-in: host not mapped)");
                m_Task = Task.FromResult(Tuple.Create(0L, (byte[])null, failure));
            }
            else
            {
                var message = new HttpRequestMessage(new HttpMethod(m_Method), target);
                if (uploadHandler != null && uploadHandler.data != null) message.Content = new ByteArrayContent(uploadHandler.data);
                foreach (var h in m_Headers)
                {
                    if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value))
                    {
                        if (message.Content == null) message.Content = new ByteArrayContent(new byte[0]);
                        message.Content.Headers.Remove(h.Key);
                        message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                // A timeout of 0 or less falls back to 30 seconds here. In Unity a timeout of 0
                // means the request never times out. A script that relies on Unity's unlimited
                // wait gets "Request timeout" after 30 seconds in this stub.
                int seconds = timeout > 0 ? timeout : DefaultTimeoutSeconds;
                m_Task = Task.Run(() => Fetch(message, seconds));
            }
            Action step = null;
            step = () =>
            {
                StandIn.Engine.Tick -= step;
                try { Complete(m_Task.GetAwaiter().GetResult()); } finally { op.SetDone(); }
            };
            StandIn.Engine.Tick += step;
            return op;
        }

        internal static async Task<Tuple<long, byte[], string>> Fetch(HttpRequestMessage message, int seconds)
        {
            using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(seconds)))
            {
                try
                {
                    using (var response = await s_Client.SendAsync(message, cts.Token).ConfigureAwait(false))
                    {
                        byte[] body = await response.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
                        int code = (int)response.StatusCode;
                        string httpError = code >= 400 ? "HTTP/1.1 " + code + " " + response.ReasonPhrase : null;
                        return Tuple.Create((long)code, body, httpError);
                    }
                }
                catch (OperationCanceledException) { return Tuple.Create(0L, (byte[])null, "Request timeout"); }
                catch (Exception) { return Tuple.Create(0L, (byte[])null, "Cannot connect to destination host"); }
                finally { message.Dispose(); }
            }
        }

        void Complete(Tuple<long, byte[], string> result)
        {
            responseCode = result.Item1;
            isNetworkError = result.Item1 == 0;
            error = result.Item3;
            if (downloadHandler != null) downloadHandler.data = result.Item2;
            isDone = true;
        }

        static bool Map(string url, out Uri target, out string failure)
        {
            target = null;
            failure = null;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
            {
                failure = "Cannot resolve destination host";
                return false;
            }
            ReadEnvironment();
            string address;
            if (HostMap.TryGetValue(uri.Host, out address) && !string.IsNullOrEmpty(address))
            {
                Uri mapped;
                if (!Uri.TryCreate(address.Contains("://") ? address : "http://" + address, UriKind.Absolute, out mapped))
                {
                    failure = "Cannot resolve destination host";
                    return false;
                }
                bool hasPort = address.Contains("://") || address.LastIndexOf(':') > address.LastIndexOf(']');
                var builder = new UriBuilder(uri) { Scheme = mapped.Scheme, Host = mapped.Host };
                builder.Port = hasPort ? mapped.Port : (uri.IsDefaultPort ? -1 : uri.Port);
                target = builder.Uri;
                return true;
            }
            if (!IsLoopback(uri.Host))
            {
                failure = "Cannot resolve destination host";
                return false;
            }
            target = uri;
            return true;
        }

        static bool IsLoopback(string host)
        {
            IPAddress ip;
            return string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)
                || (IPAddress.TryParse(host.Trim('[', ']'), out ip) && IPAddress.IsLoopback(ip));
        }

        static void ReadEnvironment()
        {
            if (s_EnvRead) return;
            s_EnvRead = true;
            string env = Environment.GetEnvironmentVariable("STANDIN_HOSTS");
            if (string.IsNullOrEmpty(env)) return;
            foreach (var pair in env.Split(';'))
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0) continue;
                string host = pair.Substring(0, eq).Trim(), address = pair.Substring(eq + 1).Trim();
                if (host.Length > 0 && address.Length > 0 && !HostMap.ContainsKey(host)) HostMap[host] = address;
            }
        }

        /// <summary>
        /// Dispose does nothing here. Unity's Dispose aborts a request still in flight and releases
        /// its native resources. In this stub the background fetch still runs to its end and
        /// completes the request on a later engine tick.
        /// </summary>
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    // Legacy download: a GET sent at construction; yielding on it waits until it is done.
    public class WWW : CustomYieldInstruction
    {
        readonly UnityWebRequest m_Request;
        readonly string m_Url;
        Texture2D m_Texture;

        public WWW(string url)
        {
            m_Url = url;
            m_Request = new UnityWebRequest(url, "GET") { downloadHandler = new DownloadHandlerBuffer() };
            m_Request.SendWebRequest();
        }

        public override bool keepWaiting => !m_Request.isDone;
        public string error => m_Request.isDone ? m_Request.error : null;

        // Pixels are not decoded: the texture carries the image's size (PNG or JPEG header; 8x8 when unreadable).
        public Texture2D texture
        {
            get
            {
                if (m_Texture != null) return m_Texture;
                byte[] b = m_Request.downloadHandler.data;
                int w = 8, h = 8;
                if (b != null && b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                {
                    w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                    h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                }
                else if (b != null && b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
                {
                    for (int i = 2; i + 8 < b.Length;)
                    {
                        if (b[i] != 0xFF) break;
                        byte marker = b[i + 1];
                        int len = (b[i + 2] << 8) | b[i + 3];
                        if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                        {
                            h = (b[i + 5] << 8) | b[i + 6];
                            w = (b[i + 7] << 8) | b[i + 8];
                            break;
                        }
                        i += 2 + len;
                    }
                }
                m_Texture = new Texture2D { width = w, height = h, name = m_Url };
                return m_Texture;
            }
        }
    }
}
