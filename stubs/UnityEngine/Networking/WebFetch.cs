// Stands in for Unity's web transport: real HTTP through System.Net.Http and real reads for file
// paths and file:// URLs. A fetch runs in the background and is handed back on a later engine
// frame (through Engine.OnFrame), as Unity completes requests on the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    internal sealed class WebFetch
    {
        private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        private static readonly List<WebFetch> pending = new List<WebFetch>();

        public byte[] data;
        public string error;
        public bool connectionError;
        private Task task;
        private Action<WebFetch> done;

        public static WebFetch Start(string url, string method, byte[] body, string contentType, int timeoutSeconds, Action<WebFetch> done)
        {
            var fetch = new WebFetch { done = done };
            fetch.task = IsFile(url) ? Task.Run(() => fetch.ReadFile(url)) : fetch.Send(url, method, body, contentType, timeoutSeconds);
            lock (pending)
            {
                pending.Add(fetch);
            }
            Engine.OnFrame -= Poll;
            Engine.OnFrame += Poll;
            return fetch;
        }

        /// <summary>
        /// Unlike Unity's Abort, the transfer is not cancelled: the task keeps running in the
        /// background, and only its completion callback is dropped.
        /// </summary>
        public void Abort()
        {
            lock (pending)
            {
                pending.Remove(this);
            }
        }

        private static void Poll(float deltaTime)
        {
            WebFetch[] finished;
            lock (pending)
            {
                finished = pending.FindAll(f => f.task.IsCompleted).ToArray();
                pending.RemoveAll(f => Array.IndexOf(finished, f) >= 0);
            }
            foreach (var fetch in finished)
            {
                fetch.done(fetch);
            }
        }

        private static bool IsFile(string url)
        {
            return url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || !url.Contains("://");
        }

        private void ReadFile(string url)
        {
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
            try
            {
                data = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                data = new byte[0];
                connectionError = true;
                error = "Cannot read file " + path + ": " + e.Message;
            }
        }

        private async Task Send(string url, string method, byte[] body, string contentType, int timeoutSeconds)
        {
            using (var cancel = timeoutSeconds > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds)) : new CancellationTokenSource())
            {
                try
                {
                    var request = new HttpRequestMessage(new HttpMethod(method), url);
                    if (body != null)
                    {
                        request.Content = new ByteArrayContent(body);
                        if (contentType != null)
                        {
                            request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
                        }
                    }
                    using (var response = await client.SendAsync(request, cancel.Token).ConfigureAwait(false))
                    {
                        data = await response.Content.ReadAsByteArrayAsync(cancel.Token).ConfigureAwait(false);
                        if (!response.IsSuccessStatusCode)
                        {
                            error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    data = new byte[0];
                    connectionError = true;
                    error = "Request timeout";
                }
                catch (Exception e)
                {
                    data = new byte[0];
                    connectionError = true;
                    error = "Cannot connect to destination host: " + e.Message;
                }
            }
        }
    }
}
