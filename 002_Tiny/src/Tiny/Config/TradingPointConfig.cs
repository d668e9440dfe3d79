/*
 * Trading point config row. UnlockCondition is read lazily as "type_level" into unlockCardType and
 * unlockCardLevel, each cached after its first read. The other fields are plain data.
 */
using System;
using System.Collections.Generic;
namespace Tiny.Config
{
    /// <summary>
    /// 交易点配置
    /// </summary>
    [System.Serializable]
    public class TradingPointConfig : ConfigBase
    {
        public int TypeId;             //交易点ID
        public string Name;            //名称
        public int Resource;           //资源
        public int NegotiateTime;      //非固定表演交易点
        public List<string> NegotiateReward;  //随机谈判奖励-红包事件表的key值
        public int NegotiateNum;       //谈判次数
        public int NegotiateLevel;     //谈判等级
        public List<int> Accelerate;            //建造加速
        public string UnlockCondition; //解锁条件-固定表演交易点
        public int  UnlockLevel;      //解锁等级
        public int UnlockSequence;       //解锁顺序
        public int UnlockDefault;       //初始解锁 1-初始解锁 0-未解锁
        public string ADOutput;         //ADOutput
        /// <summary>
        /// -99999 marks the value as not yet parsed. For example, UnlockCondition "3_7" gives
        /// unlockCardType 3 and unlockCardLevel 7.
        /// </summary>
        private int m_unlockCardType = -99999;//解锁卡牌类型
        public int unlockCardType
        {
            get
            {
                if (m_unlockCardType == -99999)
                {
                    m_unlockCardType = int.Parse(UnlockCondition.Split('_')[0]);
                }
                return m_unlockCardType;
            }
        }


        private int m_unlockCardLevel = -99999;//解锁卡牌等级
        /// <summary>
        /// Each getter splits UnlockCondition separately and caches only its own part. A string
        /// with one part still gives a card type, and fails only when this level is read.
        /// </summary>
        public int unlockCardLevel
        {
            get
            {
                if (m_unlockCardLevel == -99999)
                {
                    m_unlockCardLevel = int.Parse(UnlockCondition.Split('_')[1]);
                }
                return m_unlockCardLevel;
            }
        }
    }
}
