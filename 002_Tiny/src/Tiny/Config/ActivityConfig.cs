/*
 * Holds one activity row read from JSON by ConfigDataList, which keys each row by its TypeId.
 */
using System;

namespace Tiny.Config
{
    [Serializable]
    public class ActivityConfig : ConfigBase
    {
        /// <summary>
        /// Must stay a public int field named TypeId, because parsing reads it by reflection.
        /// </summary>
        public int TypeId;
        public int Type;
        public string Name;
        public int UnlockLevel;
        public int UnlockDevelopStage;
        public int UnlockDevelopPoint;
        public int UnlockOnlineTime;
        public int CD;
        public int Times;
        public int Duration;
        public string Icon;
        public string Dec;
        public string EntranceNPC;
        public string NPCPath;

    }
}
