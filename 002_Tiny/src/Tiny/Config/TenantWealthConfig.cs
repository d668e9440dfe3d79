/*
 * A serializable config row with two wealth limits and a description.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class TenantWealthConfig : ConfigBase
    {
        public int TypeId;
        public int WealthLimit1;
        public int WealthLimit2;
        public string Dec;
    }
}
