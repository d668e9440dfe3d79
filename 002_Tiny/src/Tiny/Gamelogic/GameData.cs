/*
 * Holds the logged-in player's session data as a singleton: identity, connection details, currency
 * info, item counts and a clock kept in step with the server. Setting GameServerTime re-anchors
 * the local clock to the server value and derives a DateTime and an offset from it. Update must
 * then run every frame so that LocalTime keeps advancing between syncs. Item counts live in a
 * private dictionary that is refreshed by UpdateGetGeneralItem and read by GetGeneralItem and
 * CheckGeneralItem.
 */
using ProtoVO;
using System;
using System.Collections.Generic;
using Tiny;
using Tiny.Config;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class GameData : Singleton<GameData>
    {
        public long PlayerId;//角色Id
        public string PlayerName;
        public string TcpReconnectKey;//断线重连KEY
        public string HttpAddress;//http地址
        public bool NewRole;//是否新角色
        public int LoginServerTime;//登录时候服务器时间
        /// <summary>
        /// Starts from client time and is replaced by the server value whenever GameServerTime is
        /// set. After that, Update adds frame time to it in seconds.
        /// </summary>
        private double localTime = Tools.GetClientTime();
        private int m_gameSeverTime;
        public DateTime GameServerTime2;//服务器时间
        /// <summary>
        /// This is the server seconds minus client seconds at the moment of the last sync. A
        /// positive value means the server is ahead.
        /// </summary>
        public int timeDifference;  //服务器时间与本地时区差
        public PlayerInfo playerInfo;
        public TimeIntervalType TimeInterval;//玩法时间段
        public const float SqlStopDist = 0.0025F;
        /// <summary>
        /// Example: a 0.85 discount is sent as (int)(0.85 * 1000) = 850, as
        /// HomeExpoDataManager.RequestBuyGoods does.
        /// </summary>
        public const int FloatScale = 1000; //浮点倍数//因为传到到服务器都是用int类型为，就乘以FloatScale再传
        public int HouseOfflineRentSum;//离线租金总数
        public int Vitality = 0;//活力值
        public int LastRecoveryTime = 0;//上一次恢复活力时间
        private Dictionary<int, GeneralItem> generalItemDic = new Dictionary<int, GeneralItem>();//通用物品(道具)
        public float TenantMoveSpeed = 2F;

        /// <summary>
        /// The setter treats the value as seconds counted from 1970-01-01 08:00. For example, 3600
        /// gives GameServerTime2 = 1970-01-01 09:00. It also recomputes timeDifference and resets
        /// localTime, so callers should set this on every server sync.
        /// </summary>
        public int GameServerTime
        {
            set
            {
                m_gameSeverTime = value;
                DateTime time2019 = new DateTime(1970, 1, 1, 8, 0, 0);
                GameServerTime2 = time2019.AddSeconds(m_gameSeverTime);
                timeDifference = m_gameSeverTime - Tools.GetClientTime();
                localTime = m_gameSeverTime;
            }
            get
            {
                return m_gameSeverTime;
            }
        }

        //服务器时间戳
        public int LocalTime
        {
            get
            {
                // Convert.ToInt32 rounds the double to the nearest integer instead of truncating
                // it. For example, 100.6 becomes 101.
                return Convert.ToInt32(localTime);
            }
        }

        /// <summary>
        /// 检测货币货币够不够(costTypeId 参考GameConst->货币类型ID)
        /// </summary>
        /// <returns><c>true</c>, if money was checked, <c>false</c> otherwise.</returns>
        /// <param name="costValue">Cost value.</param>
        public bool CheckMoney(int costTypeId, int costValue)
        {
            // playerInfo must already be assigned, because each currency branch reads a field from
            // it.
            if (costTypeId == GameConst.ITEM_TYPE_ID_GOLD)
            {
                if (playerInfo.coin >= costValue)
                {
                    return true;
                }
            }
            else if (costTypeId == GameConst.ITEM_TYPE_ID_DIAMOND)
            {
                if (playerInfo.diamond >= costValue)
                {
                    return true;
                }
            }
            else if (costTypeId == GameConst.ITEM_TYPE_ID_HOMEEXPO)
            {
                if (playerInfo.fairCoin >= costValue)
                {
                    return true;
                }
            }
            else
            {
                // A non-currency type ID is logged here and then falls through to return false,
                // the same result as not having enough funds.
                Debug.Log("注意，当前costTypeId = " + costTypeId + " 不是货币类型");
            }
            return false;
        }

        public GeneralItem GetGeneralItem(int id)
        {
            if (generalItemDic.ContainsKey(id))
            {
                return generalItemDic[id];
            }
            return null;
        }

        /// <summary>
        /// An entry with count 0 removes that item. Any other entry replaces the stored one, so if
        /// one list holds the same itemConfigId twice, the last one wins.
        /// </summary>
        public void UpdateGetGeneralItem(List<GeneralItem> generalItemList)
        {
            for (int i = 0; i < generalItemList.Count; i++)
            {
                GeneralItem item = generalItemList[i];
                if (item.count == 0)
                {
                    if (generalItemDic.ContainsKey(item.itemConfigId))
                    {
                        generalItemDic.Remove(item.itemConfigId);
                    }
                }
                else
                {
                    if (generalItemDic.ContainsKey(item.itemConfigId))
                    {
                        generalItemDic.Remove(item.itemConfigId);
                    }
                    generalItemDic.Add(item.itemConfigId, item);
                }
            }
        }

        /// <summary>
        /// 检测通用道具个数货物
        /// </summary>
        /// <returns><c>true</c>, if payment goods was checked, <c>false</c> otherwise.</returns>
        /// <param name="id">Item identifier.</param>
        /// <param name="count">Required count.</param>
        public bool CheckGeneralItem(int id, int count)
        {
            GeneralItem item = GetGeneralItem(id);
            // An item with no entry counts as zero, so any request for it fails.
            if (item == null)
                return false;
            return (item.count >= count);
        }

        public void Update()
        {
            // Time.deltaTime is in seconds. If this is not called each frame, LocalTime stops at
            // the last sync value.
            localTime += Time.deltaTime;
        }
    }
}
