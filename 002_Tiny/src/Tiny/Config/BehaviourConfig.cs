/*
 * A serializable config row pairing a TypeId with a BehaviourType and ClipHash.
 */
using Tiny.Gamelogic;

namespace Tiny.Config
{
    [System.Serializable]
    public class BehaviourConfig : ConfigBase
    {
        public int TypeId;
        public BehaviourType BeTypeEnum;
        public int ClipHash;
    }
}
