/*
 * Sends HTTP requests to game servers as coroutines started through TaskManager and hands each
 * result to a callback: form posts, posts carrying a JSON object in one form field, raw byte
 * posts, and text or byte GETs. Each public method bumps m_httpId for a distinct task name and
 * then starts its coroutine. Text requests report the body, or "-1" on a connection error. Byte
 * requests go through ParseBytebuf, which reports either the received buffer or a failure buffer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cocosocket4unity;
using Tiny.Coroutine;
using UnityEngine;
using UnityEngine.Networking;

namespace Tiny.Network{
    public class HttpProxy{
        /// <summary>
        /// Seconds, applied to every request.
        /// </summary>
        private int m_httpTimeout = 10;
        /// <summary>
        /// Only ever incremented, giving each task a distinct name within this instance, such as
        /// RequestPost1 then RequestGet2; separate HttpProxy instances produce the same names.
        /// </summary>
        private int m_httpId = 0;

        #region Post

        public void Post(string url, Dictionary<string, string> keyValue, Action<String> callback){
            m_httpId++;
            TaskManager.Instance.CreateTask("RequestPost" + m_httpId.ToString(), PostField(url, keyValue, callback),
                true);
        }

        public void Post(string url, string jsonKey, Dictionary<string, string> jsonValue, Action<String> callback){
            m_httpId++;
            TaskManager.Instance.CreateTask("RequestPost" + m_httpId.ToString(),
                PostJson(url, jsonKey, jsonValue, callback),
                true);
        }

        public void Post(string url, ByteBuf buff, Action<ByteBuf> callback){
            m_httpId++;
            TaskManager.Instance.CreateTask("RequestPost" + m_httpId.ToString(),
                PostProtobuf(url, buff, callback),
                true);
        }

        private IEnumerator PostField(string url, Dictionary<string, string> postValue, Action<String> callback){
            WWWForm field = new WWWForm();

            foreach (var item in postValue){
                field.AddField(item.Key, item.Value);
            }

            // Stays "-1" when the connection fails. The callback runs after the request is
            // disposed, using the text copied out before.
            string result = "-1";
            using (UnityWebRequest w = UnityWebRequest.Post(url, field)){
                Debug.Log("HttpProxy.Post url " + url);
                w.timeout = m_httpTimeout;
                yield return w.SendWebRequest();
                // Only ConnectionError is treated as failure; other results, such as an HTTP error
                // status, still hand back the downloaded text.
                if (w.result != UnityWebRequest.Result.ConnectionError){
                    result = w.downloadHandler.text;
                    Debug.Log("HttpProxy.Post url " + url + " result 成功 " + result);
                }
                else{
                    Debug.Log("HttpProxy.Post url" + url + " result 失败 " + w.error);
                }
            }

            callback?.Invoke(result);
        }

        private IEnumerator PostJson(string url, string jsonKey, Dictionary<string, string> postValue,
                                     Action<String> callback){
            var jsonContent = new WWWForm();
            // Example: jsonKey data with uid 7 sends one form field data={"uid":"7"}, compact,
            // with every value as a JSON string.
            var jsonInput = new Newtonsoft.Json.Linq.JObject();
            foreach (var item in postValue){
                jsonInput[item.Key] = item.Value;
            }

            string jstring = jsonInput.ToString(Newtonsoft.Json.Formatting.None);
            jsonContent.AddField(jsonKey, jstring);
            Debug.Log("HttpProxy.PostJson " + url + "jsonKey " + jsonKey + " jstring " + jstring);

            string result = "-1";
            using (UnityWebRequest w = UnityWebRequest.Post(url, jsonContent)){
                w.timeout = m_httpTimeout;
                yield return w.SendWebRequest();

                if (w.result != UnityWebRequest.Result.ConnectionError){
                    result = w.downloadHandler.text;
                    Debug.Log("HttpProxy.PostJson " + url + " result 成功 " + result);
                }
                else{
                    Debug.Log("HttpProxy.PostJson " + url + " result 失败 " + w.error);
                }
            }

            callback?.Invoke(result);
        }

        void ParseBytebuf(String url, UnityWebRequest w, Action<ByteBuf> callback){
            if (w.result != UnityWebRequest.Result.ConnectionError){
                // The callback gets the buffer after an int and a signed byte have been read from
                // its front into BufType and Failed.
                ByteBuf buf = new ByteBuf(w.downloadHandler.data);
                buf.BufType = buf.ReadInt();
                buf.Failed = buf.ReadSbyte();
                Debug.Log("HttpProxy.PostProtobuf " + url + " BufType " + buf.BufType + " Failed " + buf.Failed +
                          " result 成功 ");
                if (callback != null){
                    callback(buf);
                }
            }
            else{
                Debug.Log("HttpProxy.PostProtoBuf " + url + " result 失败 " + w.error);
                // On failure a new buffer with Failed -1 is passed and BufType is left unset, so
                // callers tell failure by Failed.
                ByteBuf buf = new ByteBuf(1);
                buf.Failed = -1;

                if (callback != null){
                    callback(buf);
                }
            }
        }

        private IEnumerator PostProtobuf(string url, ByteBuf buff, Action<ByteBuf> callback){
            using (UnityWebRequest w = new UnityWebRequest(url, "POST")){
                w.uploadHandler = new UploadHandlerRaw(buff.GetRaw());
                w.downloadHandler = new DownloadHandlerBuffer();
                // The raw bytes from buff.GetRaw() are labelled as UTF-8 text.
                w.uploadHandler.contentType = "text/plain;charset=UTF-8";
                w.timeout = m_httpTimeout;
                yield return w.SendWebRequest();
                // Parsed inside the using block because disposing the request also disposes its
                // download handler, whose data ParseBytebuf reads.
                ParseBytebuf(url, w, callback);
            }
        }

        #endregion

        #region get

        /// <summary>
        /// The overload is picked by the callback's type: Action&lt;String&gt; gets the body text,
        /// Action&lt;ByteBuf&gt; the parsed buffer.
        /// </summary>
        public void Get(string url, Action<String> callback){
            m_httpId++;
            TaskManager.Instance.CreateTask("RequestGet" + m_httpId.ToString(), GetText(url, callback),
                true);
        }

        public void Get(string url, Action<ByteBuf> callback){
            m_httpId++;
            TaskManager.Instance.CreateTask("RequestGet" + m_httpId.ToString(), GetProtobuf(url, callback),
                true);
        }

        private IEnumerator GetText(string url, Action<String> callback){
            string result = "-1";
            using (UnityWebRequest w = UnityWebRequest.Get(url)){
                w.timeout = m_httpTimeout;
                yield return w.SendWebRequest();

                if (w.result != UnityWebRequest.Result.ConnectionError){
                    result = w.downloadHandler.text;
                    Debug.Log("HttpProxy.GetText " + url + " result 成功 " + result);
                }
                else{
                    Debug.Log("HttpProxy.GetText " + url + " result 失败 " + w.error);
                }
            }

            callback?.Invoke(result);
        }

        private IEnumerator GetProtobuf(string url, Action<ByteBuf> callback){
            using (UnityWebRequest w = UnityWebRequest.Get(url)){
                w.timeout = m_httpTimeout;
                yield return w.SendWebRequest();

                ParseBytebuf(url, w, callback);
            }
        }

        #endregion
    }
}
