// Stand-in for the engine's web request (UnityEngine.WWW and WWWForm): real HTTP through
// HttpClient, GET or POST of the form's data with its headers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        /// <summary>
        /// This stub keeps one texture and returns it on every read, unlike Unity, where each read
        /// of texture allocates a new Texture2D.
        /// </summary>
        static readonly HttpClient client = new HttpClient();
        readonly string url;
        byte[] body;
        Texture2D loaded;
        volatile bool done;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Task.Run(() => Send(postData, headers));
        }

        async Task Send(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null)
                    foreach (var h in headers)
                    {
                        if (request.Content != null && h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                        {
                            request.Content.Headers.Remove("Content-Type");
                            request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                using (HttpResponseMessage response = await client.SendAsync(request))
                {
                    body = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            done = true;
        }

        public bool isDone => done;

        /// <summary>Null on success.</summary>
        public string error { get; private set; }

        public string text => body == null ? "" : Encoding.UTF8.GetString(body);

        public Texture2D texture
        {
            get
            {
                if (loaded == null)
                {
                    loaded = new Texture2D(body);
                    loaded.name = Path.GetFileName(new Uri(url).AbsolutePath);
                }
                return loaded;
            }
        }
    }

    public class WWWForm
    {
        readonly List<(string name, byte[] value, string fileName, string mime)> fields = new List<(string, byte[], string, string)>();
        readonly string boundary = "----form" + Guid.NewGuid().ToString("N");
        bool multipart;

        public void AddField(string fieldName, string value) { fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = "file.dat", string mimeType = "application/octet-stream")
        {
            fields.Add((fieldName, contents, fileName, mimeType));
            multipart = true;
        }

        public Dictionary<string, string> headers => new Dictionary<string, string>
        {
            { "Content-Type", multipart ? "multipart/form-data; boundary=" + boundary : "application/x-www-form-urlencoded" }
        };

        /// <summary>URL-encoded fields, or a multipart body once binary data is added.</summary>
        public byte[] data
        {
            get
            {
                var bytes = new MemoryStream();
                void Write(string s) { byte[] b = Encoding.UTF8.GetBytes(s); bytes.Write(b, 0, b.Length); }
                for (int i = 0; i < fields.Count; i++)
                {
                    var f = fields[i];
                    if (!multipart)
                    {
                        Write((i > 0 ? "&" : "") + Uri.EscapeDataString(f.name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.value)));
                        continue;
                    }
                    Write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"");
                    Write(f.fileName == null ? "\r\n\r\n" : "; filename=\"" + f.fileName + "\"\r\nContent-Type: " + f.mime + "\r\n\r\n");
                    bytes.Write(f.value, 0, f.value.Length);
                    Write("\r\n");
                }
                if (multipart) Write("--" + boundary + "--\r\n");
                return bytes.ToArray();
            }
        }
    }
}
