// Stand-in for the Unity engine: WWW and WWWForm doing real HTTP (GET, or a form POST) and file reads; a yielded
// WWW waits until the answer is in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { _fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public byte[] data { get { return new FormUrlEncodedContent(_fields).ReadAsByteArrayAsync().Result; } }

        internal HttpContent Content { get { return new FormUrlEncodedContent(_fields); } }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly Task _task;
        byte[] _bytes;

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            _task = Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("file://") || url.StartsWith("jar:file://"))
                    {
                        // In a jar: URL, "!/" parts the archive from its entry; the stand-in's archive is a folder.
                        var path = url.Substring(url.IndexOf("file://", StringComparison.Ordinal) + 7).Replace("!/", "/");
                        _bytes = File.ReadAllBytes(path);
                        return;
                    }
                    var response = form == null ? await Client.GetAsync(url) : await Client.PostAsync(url, form.Content);
                    _bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    error = e.Message;
                    _bytes = new byte[0];
                }
            });
            Runtime.Awaits(_task);
        }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }

        /// <summary>
        /// Always downloads in this stub, only noting the url and version in Caching.Cached, while
        /// Unity reuses a cached copy.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            Caching.Cached.Add(url + "#" + version);
            return new WWW(url);
        }

        public string url { get; private set; }
        public bool isDone { get { return _task.IsCompleted; } }
        /// <summary>
        /// Jumps from 0 to 1 in this stub, while Unity reports the fraction downloaded so far.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get; private set; }
        public byte[] bytes { get { _task.Wait(); return _bytes; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// A new blank 2x2 texture here, where Unity decodes the downloaded image.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(2, 2); } }
        public AssetBundle assetBundle { get { return new AssetBundle { name = url }; } }
        public override bool keepWaiting { get { return !isDone; } }

        public void Dispose() { }
    }
}
