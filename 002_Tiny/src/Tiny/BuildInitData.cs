/*
 * Plain holder of renovation settings. BuildManager turns the held item by itemRot degrees about y
 * on each rotate request.
 */
using System.Collections.Generic;

namespace Tiny
{
    /// <summary>
    /// 装修初始参数 (BuildInitConfig)
    /// </summary>
    public class BuildInitData
    {
        public float sceneRot;
        public float itemRot;
        public float wallAdsDis;
        public float matchingAdsDis;
        public Dictionary<string, int> sortOrderDic = new Dictionary<string, int>();
    }
}
