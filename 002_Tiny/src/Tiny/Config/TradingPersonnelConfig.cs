/*
 * Config row for a trading point squad member. It loads its two icon sprites through
 * GameManager.LoadSprite on first access and parses its gold cost from Cost on first access. Each
 * result is cached in a private field, so repeat reads cost nothing. The raw IconBig, IconSmall
 * and Cost fields must be set before the first read.
 */
using Tiny.Utility;
using UnityEngine;
using System;
namespace Tiny.Config
{
    /// <summary>
    /// 交易点小队员配置
    /// </summary>
    [System.Serializable]
    public class TradingPersonnelConfig : ConfigBase
    {
        public int TypeId;             //小队员Id
        public string IconBig;         //大头像 
        public string IconSmall;       //小头像
        public string Cost;            //缺省消耗,-n代表整体系数消耗
        public int UnlockLevel;        //解锁等级
        public int UnlockSequence;     //解锁顺序
        public int UnlockDefault;      //初始解锁 1-初始解锁 0-未解锁
                                       
        private Sprite m_iconBigSprite;
        public Sprite iconBigSprite
        {
            get
            {
               // A null load result is not kept, so every later read tries the load again until a
               // sprite comes back.
               if (m_iconBigSprite == null)
                {
                    m_iconBigSprite = MonoSingleton<GameManager>.Instance.LoadSprite(IconBig);
                }
               return m_iconBigSprite;
            }
        }

        private Sprite m_iconSmallSprite;
        public Sprite iconSmallSprite
        {
            get
            {
                // Same caching rule as iconBigSprite, using IconSmall.
                if (m_iconSmallSprite == null)
                {
                    m_iconSmallSprite = MonoSingleton<GameManager>.Instance.LoadSprite(IconSmall);
                }
                return m_iconSmallSprite;
            }
        }

        /// <summary>
        /// -99999 means not parsed yet. A Cost of exactly "-1" caches -1; any other value must
        /// contain '_' and its second part is used, so "1_200" gives 200.
        /// </summary>
        private int m_costGold = -99999;
        public int costGold
        {
            get
            {
                if (m_costGold == -99999)
                {
                    if (Cost != "-1")
                    {
                        var temp = Cost.Split('_');
                        m_costGold = int.Parse(temp[1]);
                    }
                    else
                    {
                        m_costGold = -1;
                    }
                }
                return m_costGold;
            }
        }
    }
}
