/*
 * A serializable config row for ads, holding a Reward string and a separate int list named
 * rewardList, with no logic.
 */
using System.Collections.Generic;

namespace Tiny.Config
{
    [System.Serializable]
    public class AdConfig : ConfigBase
    {
        public int TypeId;
        public string Name;
        public string Dec;
        public int ModuleId;
        public int TimesLimit;
        public int Duration;
        public string Reward;
        public List<int> rewardList;
    }
}
