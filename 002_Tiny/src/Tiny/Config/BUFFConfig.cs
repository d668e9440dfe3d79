/*
 * A serializable config row of three plain fields, with no logic.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class BUFFConfig : ConfigBase
    {
        public int TypeId;
        public int DisplayMode;
        public string Effect;
    }
}
