/*
 * A serializable config row for a build goal: type, count, goal item ids or type text, and a
 * QuitLimit flag.
 */
using System.Collections.Generic;

namespace Tiny.Config
{
    [System.Serializable]
    public class TaskBuildGoalConfig : ConfigBase
    {
        public int TypeId;
        public int GoalType;
        public string Dec;
        public int Count;
        public List<int> GoalItemID;
        public string GoalItemType;
        public bool QuitLimit;
    }
}
