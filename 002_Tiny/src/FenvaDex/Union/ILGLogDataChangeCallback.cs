/*
 * Reports identifier loads and remote changes. Each change event carries a changed flag, and the
 * identifier change event gives old and new values for all three identifiers.
 */
namespace FenvaDex.Union
{
    public interface ILGLogDataChangeCallback
    {
        void OnIdLoaded(string did, string iid, string ssid);

        void OnRemoteIdGet(bool changed,string oldDid, string newDid, string oldIid, string newIid,string oldSsid, string newSsid);


        void OnRemoteConfigGet(bool changed, string config);


        void OnRemoteAbConfigGet(bool changed, string abConfig);


        void OnAbVidsChange(string s, string s1);
    }
}
