// Stand-in for the Unity engine (UnityEngine): WWW, WWWForm, AssetBundle, Caching. file:// reads files, http(s):// goes through HttpClient. Called members only.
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
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        /// <summary>The fields as typed, in order (a=1&amp;b=2), for the request log.</summary>
        internal string Plain() => string.Join("&", fields.ConvertAll(f => f.Key + "=" + f.Value));
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.ConvertAll(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value))));
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();

        readonly string url;
        byte[] data = new byte[0];
        string err;
        volatile bool done;
        AssetBundle bundle;

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.Plain()) { }

        WWW(string url, byte[] postData, string fields)
        {
            this.url = url;
            // Each request is written to standard output along with its form fields in plain form,
            // whereas Unity's WWW prints nothing.
            Console.Out.WriteLine("http <- " + url + (fields != null ? " " + fields : ""));
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                try { data = File.ReadAllBytes(path); }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { err = "Couldn't open file " + path; }
                done = true;
            }
            else
                Task.Run(() => Fetch(postData));
        }

        async Task Fetch(byte[] postData)
        {
            try
            {
                HttpResponseMessage response;
                if (postData == null) response = await client.GetAsync(url);
                else
                {
                    var content = new ByteArrayContent(postData);
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    response = await client.PostAsync(url, content);
                }
                data = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { err = e.Message; data = new byte[0]; }
            done = true;
        }

        public bool isDone => done;
        /// <summary>
        /// Progress jumps straight from 0 to 1, unlike Unity, which reports the share downloaded so
        /// far.
        /// </summary>
        public float progress => done ? 1f : 0f;
        public string error => done ? err : null;
        public byte[] bytes => done ? data : new byte[0];
        public int size => bytes.Length;
        public string text
        {
            get
            {
                if (!done) return "";
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        /// <summary>The downloaded file as a bundle; null while loading or after an error, as in Unity.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!done || err != null) return null;
                return bundle ?? (bundle = new AssetBundle { name = System.IO.Path.GetFileNameWithoutExtension(url) });
            }
        }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "").Replace("%20", "+");
    }

    /// <summary>A downloaded bundle. Its content is not engine data here, so it holds no assets.</summary>
    public class AssetBundle : Object
    {
        public Object mainAsset => null;
        /// <summary>
        /// Does nothing here, while Unity's Unload frees the bundle and, when asked, the objects
        /// loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class Caching
    {
        public static long maximumAvailableDiskSpace { get; set; } = 4L * 1024 * 1024 * 1024;
    }
}
