/*
 * Helper bar config row; its ParseField fills lvMin and lvMax from the UnlockLevel range string
 * after base.ParseField.
 */
using System;
namespace Tiny.Config
{
    /// <summary>
    /// 助手栏配置
    /// </summary>
    [System.Serializable]
    public class HelperConfig : ConfigBase
    {
        /// <summary>
        /// lvMin and lvMax are overwritten by ParseField from UnlockLevel.
        /// </summary>
        public int lvMin;               //最小等级
        public int lvMax;               //最大等级
        public int TypeId;              //功能编号
        public int Type;                //任务类型
        public int SubType;             //任务子类型
        public int DevelopTask;         //是否跳转任务点
        public int Priority;            //优先级
        public string UnlockLevel;      //解锁范围
        public string Reward;           //奖励
        public int SkipID;              //跳转ID
        public string Dec;              //描述

        public override void ParseField()
        {
            base.ParseField();
            // UnlockLevel must be "min_max". For example, "5_20" gives lvMin 5 and lvMax 20; a
            // single value without '_' throws.
            var temp = UnlockLevel.Split('_');
            lvMin = int.Parse(temp[0]);
            lvMax = int.Parse(temp[1]);
        }
    }
}
