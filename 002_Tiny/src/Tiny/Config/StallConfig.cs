/*
 * A serializable config row for stalls: icon, float Interval and a list of dialog lines.
 */
using System.Collections.Generic;

namespace Tiny.Config
{
    [System.Serializable]
    public class StallConfig : ConfigBase
    {
        public int TypeId;
        public string Icon;
        public float Interval;
        public List<string> Dialog;
    }
}
