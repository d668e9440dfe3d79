// Stands in for the publisher SDK's Java side: the app log. It answers the device ids, keeps the
// user id the game sets, has no A/B experiments (a lookup answers its default), and collects the
// custom events the game reports until a flush sends them (here: drops them as sent).
using System.Collections.Generic;

namespace PublisherSdk
{
    public static class AppLog
    {
        private static readonly List<string[]> pending = new List<string[]>();
        private static string userUniqueId;

        public static string getDid()
        {
            return Device.Id("did");
        }

        public static string getIid()
        {
            return Device.Id("iid");
        }

        public static string getSsid()
        {
            return Device.SessionId();
        }

        public static string getUdid()
        {
            return Device.Id("udid");
        }

        public static string getClientUdid()
        {
            return Device.Id("clientudid");
        }

        public static string getOpenUdid()
        {
            return Device.Id("openudid");
        }

        public static string getUserUniqueID()
        {
            return userUniqueId;
        }

        public static void setUserUniqueID(string id)
        {
            userUniqueId = id;
        }

        public static string getAbConfig(string key, string defaultValue)
        {
            return defaultValue;
        }

        public static void flush()
        {
            lock (pending)
            {
                pending.Clear();
            }
        }

        internal static void Add(string label, string paramJson)
        {
            lock (pending)
            {
                pending.Add(new[] { label, paramJson, userUniqueId });
            }
        }
    }

    public sealed class AppLogManager
    {
        private static readonly AppLogManager instance = new AppLogManager();

        public static AppLogManager getInstance()
        {
            return instance;
        }

        public void onEventV3(string label, string paramJson)
        {
            AppLog.Add(label, paramJson);
        }
    }
}
