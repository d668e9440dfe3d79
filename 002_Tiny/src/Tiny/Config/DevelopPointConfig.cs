/*
 * Data row for one develop point. After base.ParseField it splits Position into x and y, and
 * expands UnlockReward into two parallel lists of reward ids and counts.
 */
using Tiny.Utility;
using UnityEngine;
using System.Collections.Generic;
using System;
namespace Tiny.Config
{
    [System.Serializable]
    public class DevelopPointConfig : ConfigBase
    {
        public int TypeId;
        public string Name;
        public int Nums;
        public string Pic;
        public string Dec;
        public string Position;
        public List<int> UnlockID;
        public int StageID;
        public List<int> FPointList;
        public List<int> CPointList;
        public List<int> UnlockTask;
        public List<int> TaskSkipID;
        public string UnlockReward;
        /// <summary>
        /// These lists start empty and are only appended to, so a second ParseField call would add
        /// every reward again.
        /// </summary>
        public List<int> UnlockRewardId = new List<int>();
        public List<int> UnlockRewardCount = new List<int>();
        public int x;
        public int y;
        public override void ParseField()
        {
            base.ParseField();

            // Position must be "x_y" with two ints. For example, "3_5" gives x 3 and y 5; a
            // missing second part or non-numeric text throws.
            string[] array = Position.Split('_');
            x = int.Parse(array[0]);
            y = int.Parse(array[1]);
            if (!string.IsNullOrEmpty(UnlockReward))
            {
                // UnlockReward holds comma-separated id_count pairs. For example, "101_2,102_5"
                // adds 101 and 102 to UnlockRewardId and 2 and 5 to UnlockRewardCount, so both
                // lists stay index-aligned.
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
