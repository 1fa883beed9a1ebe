// Stand-in for the Unity engine's WWW and WWWForm: real HTTP through HttpClient (a GET, or a form post
// as application/x-www-form-urlencoded), and file:// addresses or plain paths read from disk. The
// request runs on a Task started by the constructor; a coroutine that yields a WWW waits until it is
// done. The bytes read as an AssetBundle through AssetBundle.LoadFromMemory. Written from the game's
// calls, with only the members it uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        /// <summary>Adds a field after the ones added before; a name added twice is posted twice.</summary>
        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

        /// <summary>The fields in the order they were added (not part of Unity's API; for tests).</summary>
        public IReadOnlyList<KeyValuePair<string, string>> Fields { get { return m_Fields; } }

        /// <summary>The body posted: name=value pairs joined by '&amp;', form-encoded.</summary>
        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (var f in m_Fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public sealed class WWW : YieldInstruction, IDisposable
    {
        static readonly TimeSpan s_Timeout = TimeSpan.FromSeconds(100);
        static readonly HttpClient s_Client = new HttpClient { Timeout = s_Timeout };

        readonly CancellationTokenSource m_Abort = new CancellationTokenSource();
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        long m_Received;
        long m_Length = -1;
        Texture2D m_Texture;
        AssetBundle m_AssetBundle;
        bool m_BundleRead;

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form == null ? new byte[0] : form.data) { }
        WWW(string url, byte[] postData)
        {
            this.url = url ?? "";
            Task.Run(() => Fetch(this.url, postData));
        }

        public string url { get; private set; }
        public bool isDone { get { return m_Done; } }
        /// <summary>Null while running and on success; a message on failure or a status outside 2xx.</summary>
        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
        public int bytesDownloaded { get { return (int)Interlocked.Read(ref m_Received); } }
        public string text
        {
            get
            {
                if (!m_Done) return "";
                string s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        public float progress
        {
            get
            {
                if (m_Done) return 1f;
                long length = Interlocked.Read(ref m_Length);
                return length > 0 ? Math.Min(1f, (float)Interlocked.Read(ref m_Received) / length) : 0f;
            }
        }
        /// <summary>A blank texture of the image's size (read from a PNG or JPEG header; 8x8 otherwise). Nothing is drawn.</summary>
        public Texture2D texture
        {
            get
            {
                if (!m_Done) return null;
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(8, 8) { name = Path.GetFileNameWithoutExtension(url) };
                    m_Texture.LoadImage(m_Bytes);
                }
                return m_Texture;
            }
        }

        /// <summary>The pack the bytes hold (AssetBundle.LoadFromMemory, read once), or null while running, on error or if they are no pack.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_Done || m_Error != null) return null;
                if (!m_BundleRead)
                {
                    m_BundleRead = true;
                    m_AssetBundle = AssetBundle.LoadFromMemory(m_Bytes);
                }
                return m_AssetBundle;
            }
        }

        internal override bool KeepWaiting { get { return !isDone; } }

        /// <summary>Aborts a request still running; its error becomes "Request aborted".</summary>
        public void Dispose()
        {
            if (!m_Done) m_Abort.Cancel();
        }

        /// <summary>Escapes a string for a URL or form: spaces become '+', other reserved characters %XX.</summary>
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s ?? ""); }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s ?? ""); }

        // ---------- the request ----------
        static bool IsHttp(string url)
        {
            return url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        }
        static string LocalPath(string url)
        {
            if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) return url;
            string raw = url.Substring("file://".Length);
            if (File.Exists(raw)) return raw;
            try
            {
                string local = new Uri(url).LocalPath;
                if (File.Exists(local)) return local;
            }
            catch (UriFormatException) { }
            return Uri.UnescapeDataString(raw);
        }

        async Task Fetch(string url, byte[] postData)
        {
            byte[] body = new byte[0];
            string error = null;
            try
            {
                if (IsHttp(url)) body = await Http(url, postData);
                else
                {
                    string path = LocalPath(url);
                    if (!File.Exists(path)) throw new FileNotFoundException("Couldn't open file " + path);
                    Interlocked.Exchange(ref m_Length, new FileInfo(path).Length);
                    body = await File.ReadAllBytesAsync(path, m_Abort.Token);
                    Interlocked.Exchange(ref m_Received, body.Length);
                }
            }
            catch (HttpError e) { body = e.Body; error = e.Message; }
            catch (OperationCanceledException) { error = m_Abort.IsCancellationRequested ? "Request aborted" : "Request timeout"; }
            catch (HttpRequestException e) { error = e.Message; }
            catch (Exception e) { error = e.Message; }
            m_Bytes = body ?? new byte[0];
            m_Error = error;
            m_Done = true;
        }

        sealed class HttpError : Exception
        {
            public readonly byte[] Body;
            public HttpError(string message, byte[] body) : base(message) { Body = body; }
        }

        async Task<byte[]> Http(string url, byte[] postData)
        {
            using (var limit = CancellationTokenSource.CreateLinkedTokenSource(m_Abort.Token))
            using (var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url))
            {
                limit.CancelAfter(s_Timeout);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                using (HttpResponseMessage response = await s_Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, limit.Token))
                {
                    long? length = response.Content.Headers.ContentLength;
                    if (length.HasValue) Interlocked.Exchange(ref m_Length, length.Value);
                    var buffer = new MemoryStream();
                    using (Stream stream = await response.Content.ReadAsStreamAsync(limit.Token))
                    {
                        byte[] chunk = new byte[81920];
                        int n;
                        while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, limit.Token)) > 0)
                        {
                            buffer.Write(chunk, 0, n);
                            Interlocked.Add(ref m_Received, n);
                        }
                    }
                    byte[] body = buffer.ToArray();
                    if (!response.IsSuccessStatusCode)
                        throw new HttpError((int)response.StatusCode + " " + response.ReasonPhrase, body);
                    return body;
                }
            }
        }

        /// <summary>Reads the width and height from a PNG or JPEG header, if the bytes hold one.</summary>
    }
}
