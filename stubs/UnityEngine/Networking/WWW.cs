// Stands in for Unity's WWW (a GET of an http(s) URL, or a real file read for a file path or
// file:// URL, done on a later engine frame) and WWWForm (url-encoded form fields).
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private WebFetch fetch;
        private byte[] m_Bytes = new byte[0];

        public WWW(string url)
        {
            fetch = WebFetch.Start(url, "GET", null, null, 0, Finish);
        }

        public bool isDone { get; private set; }
        public string error { get; private set; }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        private void Finish(WebFetch done)
        {
            m_Bytes = done.data ?? new byte[0];
            error = done.error;
            isDone = true;
        }

        public void Dispose()
        {
            fetch?.Abort();
        }
    }

    public class WWWForm
    {
        private readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(WebUtility.UrlEncode(fieldName) + "=" + WebUtility.UrlEncode(value));
        }

        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); }
        }
    }
}
