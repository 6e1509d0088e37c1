// Stands in for Unity's WWW and WWWForm: real HTTP through HttpClient (HTTP_PROXY honoured), run on a background task.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));

        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value))));
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        // HTTP_PROXY is read for each request, so a run (or a test) may point it elsewhere before loading.
        static HttpClient Client()
        {
            string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
            return new HttpClient(new HttpClientHandler { UseProxy = true, Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) })
                { Timeout = TimeSpan.FromSeconds(10) };
        }

        readonly Task fetch;

        public string text { get; private set; } = "";
        public string error { get; private set; }
        // A coroutine waiting on the request gives it what is left of the frame's 1/30 s of real time.
        public override bool keepWaiting => !fetch.Wait(EngineHost.FrameTimeLeft);

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }

        public WWW(string url, byte[] postData)
        {
            fetch = Task.Run(() => Fetch(url, postData));
        }

        async Task Fetch(string url, byte[] postData)
        {
            try
            {
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                using (HttpClient client = Client())
                using (HttpResponseMessage response = await client.SendAsync(request))
                {
                    text = Encoding.UTF8.GetString(await response.Content.ReadAsByteArrayAsync());
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    // Only here so that `using UnityEngine.Networking;` resolves; nothing calls it.
    public class UnityWebRequest { }
}
