/*
 * Plain data row of born, leave and wait point lists, wander settings kept as raw strings, and
 * walk, run and animation speeds; nothing here parses the strings.
 */
using Tiny.Utility;
using System.Collections.Generic;
using System;
namespace Tiny.Config
{
    [System.Serializable]
    public class CityAIConfig : ConfigBase
    {
        public int TypeId;
        public List<int> BornPoint;
        public float BornInterval;
        public List<int> LeavePoint;
        public List<int> WaitPoint;
        public string WanderRange;
        public string WanderCD;
        public float WalkSpeed;
        public float WalkAnimationSpeed;
        public float RunSpeed;
        public float RunAnimationSpeed;
        public float IdleAnimationSpeed;
    }
}
