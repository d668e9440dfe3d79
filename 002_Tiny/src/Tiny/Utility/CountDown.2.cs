/*
 * Tracks per-service times in a dictionary keyed by Services values and counts progress toward a
 * free reward. ServiceTime either stores a new entry or extends an existing one, then announces
 * the new running time through a static signal shared by all instances.
 */
using System;
using System.Collections.Generic;
namespace Tiny.Utility
{
    /// <summary>
    /// runTimeCliping starts at 0; ServiceTime raises it and clampMaxTime by the same amount.
    /// </summary>
    public class RunTimeData
    {
        public int clampMaxTime;
        public int runTimeCliping;
        public bool update = false;
    }

    public class CountDown
    {
        public Dictionary<int, RunTimeData> serviceTimeDic = new Dictionary<int, RunTimeData>()
        {
           [(int)Services.SpawnShip] = new RunTimeData()
           {
               update = false,
               clampMaxTime = 60,
           },
           [(int)Services.RefrigeratedShip] = new RunTimeData()
           {
               update = false,
               clampMaxTime = 100,
           },
           [(int)Services.Processing] = new RunTimeData()
           {
               update = false,
               clampMaxTime = 1440,//1天
           },
           [(int)Services.BuildAcceleration] = new RunTimeData()
           {
               update = false,
               clampMaxTime = 10,
           },
           /// <summary>
           /// /RecruitServices.用第一个实例
           /// </summary>
           [(int)Services.SpawnShip]= new RunTimeData()
           {
               update = false,
               clampMaxTime = 60,
           }

       };
        private int _updateTimes = 0;
        static public strange.extensions.signal.impl.Signal<int, int> OverServiceSignal = new strange.extensions.signal.impl.Signal<int, int>();
        public Action<int, int, float> UpdateServiceAction = null;
        public Action UpdateEvent = null;

        /// <summary>
        /// 每到一个免费的次数返回启用动画延长时间
        /// </summary>
        public bool ServicingTenant(int k)
        {
            // Counts add up across calls. With k=3, the fourth call reaches 12, returns true and
            // resets the count to 0, so the extra 2 is dropped.
            _updateTimes += k;
            if (_updateTimes >= 10)
            {
                _updateTimes = 0;
                return true;
            }
            else return false;
        }
        public int GetSerivceTime(int index)
        {
            // Only Processing reports a time; any other index, even one present in the dictionary,
            // gives 0.
            if (index == (int)Services.Processing)
            {
                return serviceTimeDic[index].runTimeCliping;
            }
            else
                return 0;

        }
        public void ServiceTime(int index, RunTimeData time)
        {
            if (!serviceTimeDic.ContainsKey(index))
            {
                // A new key stores the caller's object itself, so later changes to that object
                // show up in the dictionary.
                serviceTimeDic[index] = time;
            }
            else
            {
                int k = time.clampMaxTime;//叠加时间
                // A zero or negative amount changes nothing and sends no signal. For example,
                // Processing at 1440/0 plus 30 becomes 1470/30 and dispatches (Processing, 30).
                if (k > 0)
                {
                    serviceTimeDic[index].clampMaxTime += k;
                    serviceTimeDic[index].runTimeCliping += k;
                    OverServiceSignal.Dispatch(index, serviceTimeDic[index].runTimeCliping);
                }
            }
        }
    }
}
