/*
 * Implements the app-log contract with no native calls. Every setter and event method does
 * nothing, and every getter returns an empty string whatever its arguments.
 */
using System.Collections.Generic;

namespace FenvaDex.Union
{
    public class LGEditorAppLog : LGAbsApplog
    {
        public override void Android_Flush()
        {
        }

        public override void SetUserUniqueID(string id)
        {
        }

        public override void SetHeaderInfo(Dictionary<string, object> custom)
        {
        }

        /// <summary>
        /// defaultValue is ignored, so callers get an empty string rather than their fallback.
        /// </summary>
        public override string GetAbConfig(string key, string defaultValue)
        {
            return string.Empty;
        }

        public override void OnEventV3(string label, string paramJson)
        {
        }

        /// <summary>
        /// Empty strings match what the Android getters return when no log manager is available, so
        /// callers can handle an empty ID the same way with either bridge.
        /// </summary>
        public override string GetDid()
        {
            return string.Empty;
        }

        public override string GetUdid()
        {
            return string.Empty;
        }

        public override string GetIid()
        {
            return string.Empty;
        }

        public override string GetSsid()
        {
            return string.Empty;
        }

        public override string GetUserUniqueID()
        {
            return string.Empty;
        }

        public override string GetClientUdid()
        {
            return string.Empty;
        }

        public override string GetOpenUdid()
        {
            return string.Empty;
        }

        public override void SetCommonHeader(string key, string value)
        {
        }

        public override void RemoveCommonHeader(string key)
        {
        }

        public override void SetChannel(string value)
        {
        }

        public override void SetZoneID(string value)
        {
        }

        public override void SetServerID(string value)
        {
        }

        public override void SetSdkOpenId(string value)
        {
        }

        public override void SetUserType(string value)
        {
        }

        public override void SetRoleID(string value)
        {
        }

        public override void SetUserLevel(string value)
        {
        }

        public override void Dispose()
        {
        }
    }
}
