/*
 * A serializable config row holding one Dec text per TypeId.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class TipsConfigData : ConfigBase
    {
        public int TypeId;
        public string Dec;
    }
}
