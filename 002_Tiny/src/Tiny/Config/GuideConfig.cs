/*
 * Serializable ConfigBase subclass for guide entries, holding plain public integer and string
 * fields and adding no logic of its own.
 */
namespace Tiny.Config
{
    [System.Serializable]
    public class GuideConfig : ConfigBase
    {
        public int TypeId;

        public int Module;

        public int Type;

        public int Order;
        
        public string Avatar;
        
        public int AvatarPos;        
        
        public int DecLength;        
        
        public string Dec;
        
        public string Per;
    }
}
