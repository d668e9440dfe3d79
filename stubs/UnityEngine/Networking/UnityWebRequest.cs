// Stands in for Unity's UnityWebRequest: real HTTP (or a real file read for file paths), sent by
// SendWebRequest and completed on a later engine frame.
using System;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Unity's enum also has DataProcessingError; this stub has no such value and never reports
        /// that case.
        /// </summary>
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError
        }

        private WebFetch fetch;
        private UnityWebRequestAsyncOperation operation;

        private readonly string url;
        private readonly string method;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public Result result { get; private set; }
        public string error { get; private set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var request = new UnityWebRequest(uri, "POST") { downloadHandler = new DownloadHandlerBuffer() };
            request.uploadHandler = new UploadHandlerRaw(formData.data) { contentType = "application/x-www-form-urlencoded" };
            return request;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Unity throws if a request is sent twice; this stub starts another fetch and replaces
            // the operation.
            operation = new UnityWebRequestAsyncOperation();
            fetch = WebFetch.Start(url, method, uploadHandler?.data, uploadHandler?.contentType, timeout, Finish);
            return operation;
        }

        private void Finish(WebFetch done)
        {
            error = done.error;
            result = done.connectionError ? Result.ConnectionError : done.error != null ? Result.ProtocolError : Result.Success;
            if (downloadHandler != null)
            {
                downloadHandler.data = done.data;
            }
            operation.Complete();
        }

        public void Dispose()
        {
            fetch?.Abort();
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public abstract class DownloadHandler
    {
        public byte[] data { get; internal set; }

        public string text
        {
            get { return data == null ? null : System.Text.Encoding.UTF8.GetString(data); }
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public abstract class UploadHandler
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }
}
