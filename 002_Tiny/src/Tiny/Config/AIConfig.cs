/*
 * A serializable config row for AI entries: plain public fields, including a BehaviourPointType
 * enum, with no logic of its own.
 */
using Tiny.Gamelogic;

namespace Tiny.Config
{
    [System.Serializable]
    public class AIConfig : ConfigBase
    {
        public int TypeId;
        public int TimeInterval;
        public int BehaviourID;
        public int NextAIID;
        public float EndTime;
        public int Percent;
        public int GoodsCategoryId;
        public BehaviourPointType HaviourPointType;
    }
}
