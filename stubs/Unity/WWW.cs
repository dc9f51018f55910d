// Stand-in for the Unity engine: WWW, a real HTTP GET through HttpClient.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Honours the http_proxy setting (read at each request), so the scripts' fixed host can be pointed at this machine.
    /// A coroutine that yields it resumes once the answer is in.
    /// </summary>
    public class WWW : IDisposable
    {
        readonly Task<string[]> _request;

        public WWW(string url)
        {
            _request = Get(url);
        }

        static async Task<string[]> Get(string url)
        {
            try
            {
                var proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
                var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
                if (handler.UseProxy)
                {
                    handler.Proxy = new WebProxy(proxy);
                }
                using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
                using (var response = await client.GetAsync(url))
                {
                    string body = await response.Content.ReadAsStringAsync();
                    string error = response.IsSuccessStatusCode ? null : string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase);
                    return new[] { body, error };
                }
            }
            catch (Exception e)
            {
                return new[] { "", e.Message };
            }
        }

        public bool isDone
        {
            get { return _request.IsCompleted; }
        }

        public string text
        {
            get { return isDone ? _request.Result[0] : ""; }
        }

        public string error
        {
            get { return isDone ? _request.Result[1] : null; }
        }

        internal void Wait()
        {
            _request.Wait();
        }

        public void Dispose()
        {
        }
    }
}
