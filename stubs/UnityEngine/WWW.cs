// Stand-in for Unity's WWW: http(s) URLs are real requests (the stand-in web service answers on loopback),
// file URLs read the file, and an asset bundle's URL gives the bundle the scene table holds for it.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Starts http(s) fetches on a background task and reads other URLs from disk at once, with
    /// results visible once done is set.
    /// </summary>
    public class WWW : IDisposable
    {
        private static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        private readonly string urlValue;
        private volatile bool done;
        private string errorValue;
        private byte[] data = new byte[0];
        private AssetBundle bundle;

        public WWW(string url)
        {
            urlValue = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Task.Run(() => Fetch(url));
                return;
            }
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
            if (File.Exists(path))
            {
                data = File.ReadAllBytes(path);
            }
            else if (Path.GetExtension(path) != ".u3d")
            {
                errorValue = "Couldn't open file " + path;
            }
            done = true;
        }

        private async Task Fetch(string url)
        {
            try
            {
                using (HttpResponseMessage response = await Http.GetAsync(url))
                {
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        errorValue = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                errorValue = e.Message;
            }
            done = true;
        }

        public string url
        {
            get { return urlValue; }
        }

        public bool isDone
        {
            get { return done; }
        }

        /// <summary>
        /// In this stub this is only 0 until done and then 1, unlike Unity, which reports download
        /// progress in between.
        /// </summary>
        public float progress
        {
            get { return done ? 1f : 0f; }
        }

        public string error
        {
            get { return done ? errorValue : null; }
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(data); }
        }

        /// <summary>
        /// This stub never decodes the downloaded bytes, unlike Unity, which builds the image from
        /// them.
        /// </summary>
        public Texture2D texture
        {
            get { return new Texture2D { name = Path.GetFileNameWithoutExtension(urlValue) }; }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && done && errorValue == null)
                {
                    bundle = new AssetBundle { name = Path.GetFileName(urlValue), roots = Engine.table.Bundle(urlValue) };
                }
                return bundle;
            }
        }

        public void Dispose()
        {
        }
    }
}
