/*
 * Data row for one develop stage. ParseField turns Range into a start and end row index, and
 * UnlockReward into parallel lists of reward ids and counts.
 */
using System.Collections.Generic;
using System;
namespace Tiny.Config
{
    [System.Serializable]
    public class DevelopStageConfig : ConfigBase
    {
        public int TypeId;
        public string Name;
        public int Order;
        public string Dec;
        public int IFUnlock;
        public string Pic;
        public List<int> PointList;
        public string Range;
        public List<int> UnlockID;
        public List<int> FPointList;
        public string UnlockReward;
        /// <summary>
        /// These lists are only appended to by ParseField and never cleared.
        /// </summary>
        public List<int> UnlockRewardId = new List<int>();
        public List<int> UnlockRewardCount = new List<int>();
        public int StartRowIndex;
        public int EndRowIndex;
        public override void ParseField()
        {
            base.ParseField();
            // Range is either "a_b" or a single number. "2_6" gives rows 2 to 6, and "4" gives 4
            // to 4; any parts after the second are ignored.
            string[] array = Range.Split('_');
            if (array.Length > 1)
            {
                StartRowIndex = int.Parse(array[0]);
                EndRowIndex = int.Parse(array[1]);
            }
            else
            {
                StartRowIndex = int.Parse(array[0]);
                EndRowIndex = StartRowIndex;
            }
            if (!string.IsNullOrEmpty(UnlockReward))
            {
                // This is the same comma-separated id_count format as DevelopPointConfig. For
                // example, "7_1,8_3" gives ids 7, 8 and counts 1, 3.
                string[] rewardsArray = UnlockReward.Split(',');
                foreach (string rewardInfo in rewardsArray)
                {
                    string[] rewardArray = rewardInfo.Split('_');
                    UnlockRewardId.Add(int.Parse(rewardArray[0]));
                    UnlockRewardCount.Add(int.Parse(rewardArray[1]));
                }
            }
        }
    }
}
