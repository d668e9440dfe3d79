/*
 * Serializable ConfigBase subclass with plain integer and string fields and no logic.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class WritersConfig : ConfigBase
    {
        public int TypeId;

        public string Name;
        
        public int SenderType;

        public string Icon;
    }
}
