/*
 * A serializable config row for one task. It holds titles and text, target values, build-goal and
 * item-limit id lists, a bed limit, NPC ids as strings, a wait time, refresh and ad flags, and
 * coin and item rewards. It adds no logic.
 */
using System.Collections.Generic;

namespace Tiny.Config
{
    [System.Serializable]
    public class TaskListConfig : ConfigBase
    {
        public int TypeId;
        public int TaskType;
        public string TaskTitle;
        public string TaskTitleLeft;
        public bool TaskTitleRight;
        public string TaskDec;
        public int TaskStar;
        public string TaskRequire;
        public int TaskTarget;
        public int TaskTargetData;
        public int TaskObject;
        public int MainTaskTarget;
        public int MainTaskTargetData;
        public int MainTaskExpandId;
        public int LinkHouse;
        public List<int> BuildGoal;
        public List<int> BuildItemLimit;
        public int BedLimit;
        public bool IfModify;
        public List<string> NPCId;
        public float WaitFinishTime;
        public bool IfRefresh;
        public bool IfAD;
        public string ItemReward;
        public int CoinReward;
        public int CoinValue;
        public int CoinItemID;
        public string CoinIconTxt;
    }
}
