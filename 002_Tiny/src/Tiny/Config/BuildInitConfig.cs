/*
 * A serializable config row pairing a Key with a Data string.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class BuildInitConfig : ConfigBase
    {
        public int TypeId;
        public string Key;
        public string Data;
    }
}
