/*
 * Exposes the app-log operations to game code as a singleton over one LGAbsApplog bridge. The
 * constructor always picks the Android bridge, and every public method forwards its arguments and
 * result unchanged. The only logic added here is the null check on the bridge, whose else branch
 * throws NotImplementedException. Threading, null handling and empty-string results all come from
 * the bridge.
 */
using System;
using System.Collections.Generic;

namespace FenvaDex.Union
{
    /// <summary>
    /// LGAndroidCoreInit reads the success IDs through Singeton&lt;LGAppLogService&gt;.Instance, so
    /// init and game code share this one facade.
    /// </summary>
    public class LGAppLogService : Singeton<LGAppLogService>
    {
        /// <summary>
        /// The single bridge every method forwards to; assigned only in the constructor.
        /// </summary>
        private LGAbsApplog _lgAbsApplog;

        public LGAppLogService()
        {
            // Bound to the Android bridge with no platform check, so every call below goes over
            // JNI.
            _lgAbsApplog = new LGAndroidAppLog();
        }

        /// <summary>
        /// Returns before the native flush runs, because the Android bridge posts it to the UI
        /// thread.
        /// </summary>
        public void Android_Flush()
        {
            if (_lgAbsApplog != null)
            {
                _lgAbsApplog.Android_Flush();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //切换用户id
        public void SetUserUniqueID(string id)
        {
            // The Android bridge queues this change on the UI thread, so a GetUserUniqueID made
            // right afterwards may still return the previous ID.
            if (_lgAbsApplog != null)
            {
                _lgAbsApplog.SetUserUniqueID(id);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void SetHeaderInfo(Dictionary<string, object> custom)
        {
            if (_lgAbsApplog != null)
            {
                // A null dictionary is ignored by the Android bridge. A dictionary holding a null
                // value throws there during conversion, before anything reaches Java.
                _lgAbsApplog.SetHeaderInfo(custom);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public string GetAbConfig(string key, string defaultValue)
        {
            if (_lgAbsApplog != null)
            {
                // Yields an empty string rather than null when Java returns null.
                return _lgAbsApplog.GetAbConfig(key, defaultValue);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //自定义事件, 对应log_custom
        public void OnEventV3(string label, string paramJson)
        {
            if (_lgAbsApplog != null)
            {
                // Runs synchronously on the calling thread, and the bridge catches no Java
                // exception for it.
                _lgAbsApplog.OnEventV3(label, paramJson);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //获取 did，获取不到返回 0，sdk 初始化后会自动获取 did 对应nativegetDecive
        public string GetDid()
        {
            if (_lgAbsApplog != null)
            {
                // Passes through whatever Java returns, null included; only GetAbConfig maps null
                // to an empty string.
                return _lgAbsApplog.GetDid();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //获取 udid，sdk 初始化后会自动获取 did 对应nativegetUDid
        public string GetUdid()
        {
            if (_lgAbsApplog != null)
            {
                return _lgAbsApplog.GetUdid();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //获取 iid
        public string GetIid()
        {
            if (_lgAbsApplog != null)
            {
                return _lgAbsApplog.GetIid();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //获取 ssid
        public string GetSsid()
        {
            if (_lgAbsApplog != null)
            {
                return _lgAbsApplog.GetSsid();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //获取用户 ID
        public string GetUserUniqueID()
        {
            if (_lgAbsApplog != null)
            {
                return _lgAbsApplog.GetUserUniqueID();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //获取 client_udid
        public string GetClientUdid()
        {
            if (_lgAbsApplog != null)
            {
                return _lgAbsApplog.GetClientUdid();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //获取 openudid
        public string GetOpenUdid()
        {
            if (_lgAbsApplog != null)
            {
                return _lgAbsApplog.GetOpenUdid();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //设置公共参数, value 只支持基本类型
        public void SetCommonHeader(string key, string value)
        {
            if (_lgAbsApplog != null)
            {
                // Runs synchronously through the shared header helper, unlike SetHeaderInfo, which
                // queues a whole map on the UI thread.
                _lgAbsApplog.SetCommonHeader(key, value);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //删除公共参数, value 只支持基本类型
        public void RemoveCommonHeader(string key)
        {
            if (_lgAbsApplog != null)
            {
                _lgAbsApplog.RemoveCommonHeader(key);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //（过时API) 设置渠道名
        public void SetChannel(string value)
        {
            if (_lgAbsApplog != null)
            {
                _lgAbsApplog.SetChannel(value);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //区域ID
        public void SetZoneID(string value)
        {
            if (_lgAbsApplog != null)
            {
                _lgAbsApplog.SetZoneID(value);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //服务器ID
        public void SetServerID(string value)
        {
            if (_lgAbsApplog != null)
            {
                _lgAbsApplog.SetServerID(value);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //开发者自定义开放平台账号ID
        public void SetSdkOpenId(string value)
        {
            if (_lgAbsApplog != null)
            {
                _lgAbsApplog.SetSdkOpenId(value);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //用户类型,任意自定义的类型
        public void SetUserType(string value)
        {
            if (_lgAbsApplog != null)
            {
                _lgAbsApplog.SetUserType(value);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //角色ID
        public void SetRoleID(string value)
        {
            if (_lgAbsApplog != null)
            {
                _lgAbsApplog.SetRoleID(value);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        //角色等级
        public void SetUserLevel(string value)
        {
            if (_lgAbsApplog != null)
            {
                _lgAbsApplog.SetUserLevel(value);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Forwards to the bridge's Dispose, which on Android releases nothing. The bridge stays
        /// assigned, so calls after Dispose still reach it.
        /// </summary>
        public void Dispose()
        {
            if (_lgAbsApplog != null)
            {
                _lgAbsApplog.Dispose();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
