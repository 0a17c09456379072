// Stand-in for UnityEngine's WWW, WWWForm and Ping (the engine can't be had here): WWW does real HTTP through HttpClient
// (which honours the environment's proxy, HTTP_PROXY) and reads file:// URLs; Ping only reaches this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        // nothing in the code adds a field, so a form posts an empty url-encoded body
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" }; }
        }

        public byte[] data { get { return new byte[0]; } }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static HttpClient s_Client;
        static System.Net.IWebProxy s_ClientProxy;
        static readonly object s_ClientLock = new object();

        // A new client when the process's proxy setting changes, since a client keeps the proxy it began with.
        static HttpClient Client
        {
            get
            {
                lock (s_ClientLock)
                {
                    if (s_Client == null || s_ClientProxy != HttpClient.DefaultProxy)
                    {
                        s_ClientProxy = HttpClient.DefaultProxy;
                        s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(100) };
                    }
                    return s_Client;
                }
            }
        }

        readonly string m_Url;
        volatile bool m_IsDone;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            Task.Run(() => Fetch(url, postData, headers));
        }

        async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    string path = uri.LocalPath;
                    if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
                    else m_Error = "Couldn't open file " + path;
                    return;
                }
                HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
                string contentType = null;
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                        else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                }
                using (HttpResponseMessage resp = await Client.SendAsync(req).ConfigureAwait(false))
                {
                    m_Bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if ((int)resp.StatusCode >= 400) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            finally
            {
                m_IsDone = true;
            }
        }

        public string url { get { return m_Url; } }

        public bool isDone { get { return m_IsDone; } }

        public override bool keepWaiting { get { return !m_IsDone; } }

        public string error { get { return m_IsDone ? m_Error : null; } }

        public byte[] bytes { get { return m_IsDone ? m_Bytes : new byte[0]; } }

        public string text
        {
            get
            {
                if (!m_IsDone) return "";
                byte[] b = m_Bytes;
                int offset = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, offset, b.Length - offset);
            }
        }

        /// <summary>The downloaded image as a texture (a new one each time, as in Unity).</summary>
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                if (m_IsDone) t.LoadImage(m_Bytes);
                return t;
            }
        }

        /// <summary>
        /// Does nothing, so the fetch keeps running in the background, whereas Unity's Dispose
        /// aborts a download that is still in progress.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s)
        {
            if (s == null) return null;
            if (s.Length == 0) return "";
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        public static string UnEscapeURL(string s)
        {
            if (s == null) return null;
            if (s.IndexOf('%') < 0 && s.IndexOf('+') < 0) return s;
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '+') bytes.Add((byte)' ');
                else if (c == '%' && i + 2 < s.Length && Uri.IsHexDigit(s[i + 1]) && Uri.IsHexDigit(s[i + 2]))
                {
                    bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else bytes.AddRange(Encoding.UTF8.GetBytes(c.ToString()));
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }

    /// <summary>Pings only this machine (127.0.0.1/localhost); any other address is not reached and reports time -1.</summary>
    public sealed class Ping
    {
        volatile bool m_IsDone;
        int m_Time = -1;

        public Ping(string address)
        {
            if (address != "127.0.0.1" && address != "localhost" && address != "::1")
            {
                m_IsDone = true;
                return;
            }
            Task.Run(() =>
            {
                try
                {
                    using (System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping())
                    {
                        var reply = p.Send(address, 1000);
                        if (reply.Status == System.Net.NetworkInformation.IPStatus.Success) m_Time = (int)reply.RoundtripTime;
                    }
                }
                catch (Exception) { }
                m_IsDone = true;
            });
        }

        public bool isDone { get { return m_IsDone; } }
        public int time { get { return m_IsDone ? m_Time : -1; } }
        public void DestroyPing() { }
    }
}
