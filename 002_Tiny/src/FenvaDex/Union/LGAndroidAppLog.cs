/*
 * Implements the app-log contract on Android by forwarding each call over JNI to static Java
 * methods. Flush, user ID, header info, A/B config and the ID getters go through a fresh handle to
 * the app-log class from GetLogManager. The common-header setters use the shared header-helper
 * class held by LGAndroidCoreObjectFactory, and OnEventV3 fetches a separate manager instance.
 * State-changing calls (flush, user ID, header info) are wrapped in a runnable and posted to the
 * Unity activity's UI thread. Getters call Java synchronously and return its string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGAndroidAppLog : LGAbsApplog
    {
        /// <summary>
        /// Builds a new JNI class handle on each call; callers use it right away and capture it in
        /// their runnables.
        /// </summary>
        private static AndroidJavaClass GetLogManager()
        {
            var logmanager = new AndroidJavaClass("com.fenvadex.applog.AppLog");
            return logmanager;
        }

        public override void Android_Flush()
        {
            var logManager = GetLogManager();
            if (logManager == null)
                return;

            // The lambda captures logManager, so the handle stays referenced until the UI thread
            // runs it. Any exception from the Java call is caught inside the runnable, so the
            // caller never learns whether it succeeded.
            var runnable = new AndroidJavaRunnable(() =>
            {
                try
                {
                    logManager.CallStatic("flush");
                }
                catch (Exception exception)
                {
                    // ignored
                }
            });
            // When the caller is not on the UI thread, runOnUiThread posts the runnable, so the
            // flush may still be pending when this method returns.
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        public override void SetUserUniqueID(string id)
        {
            var logManager = GetLogManager();
            if (logManager == null)
                return;

            var runnable = new AndroidJavaRunnable(() =>
            {
                try
                {
                    logManager.CallStatic("setUserUniqueID", id);
                }
                catch (Exception exception)
                {
                    // ignored
                }
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        /// <summary>
        /// Copies the dictionary into a java.util.HashMap on the calling thread, then sets it on
        /// the UI thread. A null dictionary returns without any Java call; an empty one still sends
        /// an empty map.
        /// </summary>
        public override void SetHeaderInfo(Dictionary<string, object> custom)
        {
            var logManager = GetLogManager();
            if (logManager == null || custom == null)
                return;

            var jsonObject = new AndroidJavaObject("java.util.HashMap");
            foreach (var keyValuePair in custom)
            {
                // Every value goes through ToString, so an int 3 is stored as "3" and a bool true
                // as "True". A null value throws here, before anything is posted. The generic call
                // reads put's return, the key's previous value.
                jsonObject.Call<string>("put", keyValuePair.Key, keyValuePair.Value.ToString());
            }

            var runnable = new AndroidJavaRunnable(() =>
            {
                try
                {
                    logManager.CallStatic("setHeaderInfo", jsonObject);
                }
                catch (Exception exception)
                {
                    // ignored
                }
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        /// <summary>
        /// Runs synchronously, unlike the setters. A null from Java becomes an empty string, so a
        /// returned result is never null.
        /// </summary>
        public override string GetAbConfig(string key, string defaultValue)
        {
            var logManager = GetLogManager();
            if (logManager == null)
                return string.Empty;

            var result = logManager.CallStatic<string>("getAbConfig", key, defaultValue);
            return result == null ? string.Empty : result;
        }

        /// <summary>
        /// Skips GetLogManager and asks another Java class for its instance via getInstance. It
        /// calls onEventV3 on that object on the calling thread, with no UI-thread hop, so a Java
        /// exception reaches the caller.
        /// </summary>
        public override void OnEventV3(string label, string paramJson)
        {
            using (var appLogManagerClass = new AndroidJavaClass("com.ss.union.game.sdk.core.applog.AppLogManager"))
            using (var appLogManager =
                appLogManagerClass.CallStatic<AndroidJavaObject>("getInstance"))
                appLogManager.Call("onEventV3", label, paramJson);
        }

        public override string GetDid()
        {
            var logManager = GetLogManager();
            if (logManager == null)
                return string.Empty;

            // Unlike GetAbConfig, a null from Java is returned as is; the same holds for the ID
            // getters below.
            return logManager.CallStatic<string>("getDid");
        }

        public override string GetUdid()
        {
            var logManager = GetLogManager();
            if (logManager == null)
                return string.Empty;

            return logManager.CallStatic<string>("getUdid");
        }

        public override string GetIid()
        {
            var logManager = GetLogManager();
            if (logManager == null)
                return string.Empty;

            return logManager.CallStatic<string>("getIid");
        }

        public override string GetSsid()
        {
            var logManager = GetLogManager();
            if (logManager == null)
                return string.Empty;

            return logManager.CallStatic<string>("getSsid");
        }

        public override string GetUserUniqueID()
        {
            var logManager = GetLogManager();
            if (logManager == null)
                return string.Empty;

            return logManager.CallStatic<string>("getUserUniqueID");
        }

        public override string GetClientUdid()
        {
            var logManager = GetLogManager();
            if (logManager == null)
                return string.Empty;

            return logManager.CallStatic<string>("getClientUdid");
        }

        public override string GetOpenUdid()
        {
            var logManager = GetLogManager();
            if (logManager == null)
                return string.Empty;

            return logManager.CallStatic<string>("getOpenUdid");
        }

        /// <summary>
        /// These header setters call the shared helper class synchronously, without the UI-thread
        /// hop used by SetHeaderInfo.
        /// </summary>
        public override void SetCommonHeader(string key, string value)
        {
            LGAndroidCoreObjectFactory.LGLogHeaderManager.CallStatic("setCommonHeader", key, value);
        }

        public override void RemoveCommonHeader(string key)
        {
            LGAndroidCoreObjectFactory.LGLogHeaderManager.CallStatic("removeCommonHeader", key);
        }

        public override void SetChannel(string value)
        {
            LGAndroidCoreObjectFactory.LGLogHeaderManager.CallStatic("setChannel", value);
        }

        public override void SetZoneID(string value)
        {
            LGAndroidCoreObjectFactory.LGLogHeaderManager.CallStatic("setZoneID", value);
        }

        public override void SetServerID(string value)
        {
            LGAndroidCoreObjectFactory.LGLogHeaderManager.CallStatic("setServerID", value);
        }

        public override void SetSdkOpenId(string value)
        {
            LGAndroidCoreObjectFactory.LGLogHeaderManager.CallStatic("setSdkOpenId", value);
        }

        public override void SetUserType(string value)
        {
            LGAndroidCoreObjectFactory.LGLogHeaderManager.CallStatic("setUserType", value);
        }

        public override void SetRoleID(string value)
        {
            LGAndroidCoreObjectFactory.LGLogHeaderManager.CallStatic("setRoleID", value);
        }

        public override void SetUserLevel(string value)
        {
            LGAndroidCoreObjectFactory.LGLogHeaderManager.CallStatic("setUserLevel", value);
        }

        /// <summary>
        /// Holds no native handle of its own, so there is nothing to release.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
