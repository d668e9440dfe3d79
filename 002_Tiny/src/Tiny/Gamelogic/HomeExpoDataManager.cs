/*
 * Keeps the player's home-expo stalls in MyGoods, keyed by stall id, and keeps them in step with
 * the server. InitData registers response handlers. Each Request method builds and sends a
 * message, and the matching response decodes it, rebuilds or updates stall data and dispatches
 * signals so the UI can refresh. RefreshGoods compares server time against a stored next-refresh
 * time, re-requests the list and schedules the next refresh at a given hour. A red-point flag is
 * stored in PlayerPrefs per player. ResponseGoodsList reads that flag, so RefreshGoods writes it
 * before it sends the request.
 */
using System;
using System.Collections.Generic;
using cocosocket4unity;
using ProtoVO;
using Tiny;
using Tiny.Config;
using Tiny.Network;
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class HomeExpoDataManager : Singleton<HomeExpoDataManager>
    {
        public readonly Dictionary<int, HomeExpoData> MyGoods = new Dictionary<int, HomeExpoData>();
        /// <summary>
        /// Remembers the goods from the last RequestBuyGoods so ResponseBuyGoods can update its
        /// sell state. A second request before the reply overwrites it.
        /// </summary>
        private HomeExpoGoodsData m_buyGoods;
        /// <summary>
        /// This is DateTime.MinValue until SetRefreshGoodsTime runs, so the first RefreshGoods call
        /// always triggers a refresh.
        /// </summary>
        private DateTime RefrashGoodsTime;
        /// <summary>
        /// A scratch table of 100 slots that IsTriggerBargaining refills on every call.
        /// </summary>
        int[] m_bargainPercents = new int[100];
        private bool m_isRefreshGoods;

        public bool IsRefreshGoods
        {
            get { return m_isRefreshGoods; }
            // Dispatches ShowExpoRedPoint on every assignment, even when the value has not
            // changed.
            set
            {
                m_isRefreshGoods = value;
                Singleton<SignalManager>.Instance.ShowExpoRedPoint.Dispatch(m_isRefreshGoods);
            }
        }

        /// <summary>
        /// Cleared when a buy is sent and set only on a successful reply that includes
        /// gainFurniture. Null means the reply has not arrived yet or nothing was gained.
        /// </summary>
        public ItemConfig BuyItemConfig { get; private set; }

        #region 数据管理接口相关

        /// <summary>
        /// Must run before any of these replies can be handled. STALL_RECYCLE_GOODS is sent by this
        /// class but gets no handler here.
        /// </summary>
        public void InitData()
        {
            NetManager.Instance.AddMsgEvent(Game.STALL_GOODS_LIST, ResponseGoodsList);
            NetManager.Instance.AddMsgEvent(Game.STALL_BUY_GOODS, ResponseBuyGoods);
            NetManager.Instance.AddMsgEvent(Game.STALL_AD_GAIN, ResponseLookAdGetStall);
        }

        public void Dispose()
        {
            ClearData();
        }

        public HomeExpoData Get(int id)
        {
            HomeExpoData data;
            // TryGetValue leaves data null when the id is absent, so callers get null instead of
            // an exception.
            MyGoods.TryGetValue(id, out data);
            return data;
        }

        void Add(HomeExpoData data)
        {
            // Dictionary.Add throws ArgumentException if a stall with this id already exists.
            MyGoods.Add(data.Id, data);
        }

        void Remove(int id)
        {
            MyGoods.Remove(id);
        }

        #endregion

        #region 创建数据接口

        /// <summary>
        /// 创建摊位数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public HomeExpoData CreateData(int id)
        {
            //找到没有的摊位
            Dictionary<int, StallConfig> configs = ConfigManager.Instance.GetDatas<StallConfig>();
            // Picks the first StallConfig, in dictionary enumeration order, whose TypeId no
            // existing stall uses. If every type is taken, sc stays null and goes to the
            // HomeExpoData constructor as null. The loops cost configs × stalls comparisons.
            StallConfig sc = null;
            foreach (var pair in configs)
            {
                StallConfig cg = pair.Value;
                bool isHas = false;
                foreach (var hedPair in MyGoods)
                {
                    HomeExpoData hed = hedPair.Value;
                    if (cg.TypeId == hed.ConfigData.TypeId)
                    {
                        isHas = true;
                        break;
                    }
                }

                if (isHas == false)
                {
                    sc = cg;
                    break;
                }
            }

            HomeExpoData hedata = new HomeExpoData(id, sc);
            Add(hedata);
            return hedata;
        }

        /// <summary>
        /// 创建摊位数据
        /// </summary>
        /// <param name="os"></param>
        public void CreateData(OneStall os)
        {
            HomeExpoData hed = CreateData(os.stallId);
            // Reads exactly grids 0 to 2, so os.grids must hold at least three entries. The loop
            // index becomes Index, which later requests send as gridIndex.
            for (int i = 0; i < 3; i++)
            {
                GoodsGrid gg = os.grids[i];
                HomeExpoGoodsData hgd = new HomeExpoGoodsData(0, gg.furnitureGoodsId);
                hgd.SellState = (GoodsSellStateType) gg.state;
                hgd.Index = i;
                hed.AddGoods(hgd);
            }
        }

        public void ClearData()
        {
            MyGoods.Clear();
        }

        //售卖物品
        public int GetSellGoodsPrice(HomeExpoGoodsData goods)
        {
            ExpConfig ec = ConfigManager.Instance.Get<ExpConfig>(Singleton<GameData>.Instance.playerInfo.level);
            Vector2 v =
                Tiny.UIFrame.ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.STALL,
                    BuffEffectType.COIN_ADDITION, -1);
            // Example: RewardPer 2, MoneyPrice 100 and furniturefair_par 50 give 250. A buff v =
            // (10, 0.2) then gives (int)(250 * 1.2 + 10) = 310. The cast truncates toward zero.
            var resultv = ec.RewardPer * goods.ConfigData.MoneyPrice + InitConfig.furniturefair_par;
            int price = (int) (resultv * (1 + v.y) + v.x);
            Debug.Log("HomeExpoDataManager.GetSellGoodsPrice v " + resultv + " buff x " + v.x + ",y " + v.y +
                      " resultv " + price);
            return price;
        }

        public String GetResetGoodsTimeSpan(int hour)
        {
            DateTime now = Singleton<GameData>.Instance.GameServerTime2;
            DateTime alarmTime;
            // The target is today at hour:00 only if that hour is still ahead. Otherwise it is
            // tomorrow. At 14:30, hour 20 yields 5 h 30 min and hour 14 yields 23 h 30 min. hour
            // must be 0 to 23, or the DateTime constructor throws.
            if (hour > now.Hour)
            {
                alarmTime = new DateTime(now.Year, now.Month, now.Day, hour, 0, 0);
            }
            else
            {
                alarmTime = now.AddDays(1); //明天
                alarmTime = new DateTime(alarmTime.Year, alarmTime.Month, alarmTime.Day, hour, 0, 0);
            }

            TimeSpan dur = alarmTime - now;
            // Only Hours and Minutes are printed, so seconds are dropped. For example, the result
            // reads "5小时30分".
            return "" + dur.Hours + "小时" + dur.Minutes + "分";
        }

        /// <summary>
        /// Uses the same next-occurrence rule as GetResetGoodsTimeSpan, but stores the result for
        /// RefreshGoods instead of formatting it.
        /// </summary>
        public void SetRefreshGoodsTime(DateTime t, int hour)
        {
            DateTime t2 = t;
            DateTime alarmTime;
            if (hour > t2.Hour)
            {
                alarmTime = new DateTime(t2.Year, t2.Month, t2.Day, hour, 0, 0);
            }
            else
            {
                alarmTime = t2.AddDays(1); //明天
                alarmTime = new DateTime(alarmTime.Year, alarmTime.Month, alarmTime.Day, hour, 0, 0);
            }

            RefrashGoodsTime = alarmTime;
        }

        public void RefreshGoods(int hour)
        {
            //1.检查刷新时间 2. 设置刷新标志 = true 3.刷新时间为第二天
            if (Singleton<GameData>.Instance.GameServerTime2 >= RefrashGoodsTime)
            {
                //如果时间超过刷新时间 就刷新物品 
                IsRefreshGoods = true;
                // This runs before RequestGoodsList so that ResponseGoodsList reads flag 0 and
                // keeps IsRefreshGoods true.
                SetRedPointFlag(0);
                RequestGoodsList();
                // Moves the next refresh forward from the current server time, so one refresh
                // fires per period however late the check runs.
                SetRefreshGoodsTime(Singleton<GameData>.Instance.GameServerTime2, hour);
            }
        }

        //返回是否触发可议价
        public bool IsTriggerBargaining()
        {
            int num = InitConfig.furnitureFair_Bargain;
            //存储每个进程是否被选中
            for (int i = 0; i < 100; i++)
            {
                // The first num slots are marked 0, so the call returns true exactly when the
                // random index is below num. num 30 gives a 30% chance, num 100 or more always
                // succeeds, and num 0 or less never does.
                if (i < num)
                    m_bargainPercents[i] = 0; //已被选
                else
                    m_bargainPercents[i] = 1; //代表未被选
            }

            //在总进程数内 产生随机数 
            int index = UnityEngine.Random.Range(0, 100);
            if (m_bargainPercents[index] != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取空的摊位个数
        /// </summary>
        /// <returns></returns>
        public int GetUnGetStallCount()
        {
            var configCount = ConfigManager.Instance.GetDatas<StallConfig>().Count;
            var exitCount = MyGoods.Count;

            // This can go negative if the player owns more stalls than there are configs.
            return configCount - exitCount;
        }

        /// <summary>
        /// 获取家博会界面小红点显示标志
        /// </summary>
        /// <returns>The red point flag.</returns>
        public int GetRedPointFlag()
        {
            // The key is the player id followed by "4". For example, PlayerId 12345 gives
            // "123454". GetInt returns 0 for a missing key, so a new player starts with the red
            // point shown.
            return PlayerPrefs.GetInt(Singleton<GameData>.Instance.PlayerId + "4");
        }

        /// <summary>
        /// 设置家博会界面小红点显示标志(0:显示 1:隐藏)
        /// </summary>
        /// <returns>The red point flag.</returns>
        public void SetRedPointFlag(int value)
        {
            PlayerPrefs.SetInt(Singleton<GameData>.Instance.PlayerId + "4", value);
        }

        #endregion

        #region 协议操作接口

        //请求摊位列表
        public void RequestGoodsList()
        {
            C2SStallList send = new C2SStallList();
            NetManager.Instance.Send(Game.STALL_GOODS_LIST, 0F, send);
            Debug.Log("HomeExpoDataManager.RequestGoodsList ");
        }

        //响应摊位列表
        void ResponseGoodsList(ByteBuf msg)
        {
            // Clearing first means the reply replaces the whole stall set, and it also keeps
            // CreateData's Add from meeting existing ids.
            ClearData();
            S2CStallList decode = ProtoUtil.Decode<S2CStallList>(msg);
            for (int i = 0; i < decode.stall.Count; i++)
            {
                OneStall os = decode.stall[i];
                CreateData(os);
            }

            int state = GetRedPointFlag();
            // Flag 0 sets IsRefreshGoods to true, and that setter also dispatches the red-point
            // signal before the list refresh signal below.
            IsRefreshGoods = state == 0 ? true : false;
            Singleton<SignalManager>.Instance.ReflashHomeExpoStalllist.Dispatch();
            Debug.Log("HomeExpoDataManager.ResponseGoodsList ");
        }

        //请求购买物品
        public void RequestBuyGoods(HomeExpoData hed, HomeExpoGoodsData gd)
        {
            BuyItemConfig = null;
            C2SBuyGoods send = new C2SBuyGoods();
            send.stallId = hed.Id;
            send.gridIndex = gd.Index;
            send.furnitureGoodsId = gd.ConfigData.TypeId;
            // The discount is scaled by FloatScale and truncated. 0.85 becomes 850.
            send.discount = (int) (gd.Discount * GameData.FloatScale);
            m_buyGoods = gd;
            NetManager.Instance.Send(Game.STALL_BUY_GOODS, 0F, send);
            // The sound plays when the request is sent, before the server has confirmed the
            // purchase.
            AudioManager.Instance.PlayEffect("jbh_bargainsuccess", 0);
            Debug.Log("HomeExpoDataManager.RequestBuyGoods stallId " + send.stallId +
                      " gridIndex " + send.gridIndex +
                      " furnitureGoodsId " + send.furnitureGoodsId +
                      " discount " + send.discount);
        }

        //响应请求购买物品
        public void ResponseBuyGoods(ByteBuf msg)
        {
            // A nonzero Failed skips all updates, so m_buyGoods and BuyItemConfig keep their
            // values from the request.
            if (msg.Failed == 0)
            {
                S2CBuyGoods decode = ProtoUtil.Decode<S2CBuyGoods>(msg);
                if (m_buyGoods != null)
                {
                    m_buyGoods.SellState = (GoodsSellStateType) decode.state; //待回收
                    if (decode.gainFurniture != null)
                    {
                        BuyItemConfig = ConfigManager.Instance.Get<ItemConfig>(decode.gainFurniture.itemConfigId);
                    }
                }

                // The daily-task signal fires on any successful reply, even when no pending goods
                // were recorded.
                TaskSignal.UpdateDailyTaskSignal.Dispatch(DailyTaskType.HomeExpo);
                Debug.Log("HomeExpoDataManager.ResponseBuyGoods stallId " + decode.stallId +
                          " gridIndex " + decode.gridIndex +
                          " state  " + decode.state +
                          " itemConfigId " + (decode.gainFurniture == null ? " null " : decode.gainFurniture.itemConfigId.ToString()) +
                          " BuyItemConfig " + (BuyItemConfig == null ? " null " : " "));
            }
            else
            {
                Debug.Log("HomeExpoDataManager.ResponseBuyGoods Failed ");
            }
        }

        //请求回收物品
        public void RequestDestroyGoods(HomeExpoData hed, HomeExpoGoodsData gd)
        {
            // Shares the message and message ID with RequestSellGoods but leaves recycleCoins
            // unset, and that is the only difference between them.
            C2SRecycleGoods send = new C2SRecycleGoods();
            send.stallId = hed.Id;
            send.gridIndex = gd.Index;
            send.furnitureGoodsId = gd.ConfigData.TypeId;
            NetManager.Instance.Send(Game.STALL_RECYCLE_GOODS, 0F, send);
            Debug.Log("HomeExpoDataManager.RequestDestoryGoods stallId " + send.stallId +
                      " gridIndex " + send.gridIndex +
                      " furnitureGoodsId " + send.furnitureGoodsId);
        }

        //请求出售物品
        public void RequestSellGoods(HomeExpoData hed, HomeExpoGoodsData gd)
        {
            C2SRecycleGoods send = new C2SRecycleGoods();
            send.stallId = hed.Id;
            send.gridIndex = gd.Index;
            send.furnitureGoodsId = gd.ConfigData.TypeId;
            send.recycleCoins = GetSellGoodsPrice(gd);
            NetManager.Instance.Send(Game.STALL_RECYCLE_GOODS, 0F, send);
            Debug.Log("HomeExpoDataManager.RequestSellGoods stallId " + send.stallId +
                      " gridIndex " + send.gridIndex +
                      " furnitureGoodsId " + send.furnitureGoodsId +
                      " recycleCoins " + send.recycleCoins);
        }

        //请求出售物品广告翻倍
        public void RequestAdSellGoods(HomeExpoData hed, HomeExpoGoodsData gd)
        {
            AdConfig adConfig = ConfigManager.Instance.Get<AdConfig>(GameConst.AD_HOME_EXPO_RESOURCE_RECYCLE_DOUBLE);
            // int.Parse throws FormatException if the ad's Reward text is not an integer. The
            // multiplier scales the normal sell price, so 310 × 2 = 620.
            int beishu = int.Parse(adConfig.Reward);

            C2SRecycleGoods send = new C2SRecycleGoods();
            send.stallId = hed.Id;
            send.gridIndex = gd.Index;
            send.furnitureGoodsId = gd.ConfigData.TypeId;
            send.recycleCoins = GetSellGoodsPrice(gd) * beishu;
            send.adType = GameConst.AD_HOME_EXPO_RESOURCE_RECYCLE_DOUBLE;
            NetManager.Instance.Send(Game.STALL_RECYCLE_GOODS, 0F, send);
            Debug.Log("HomeExpoDataManager.RequestAdSellGoods stallId " + send.stallId +
                      " gridIndex " + send.gridIndex +
                      " furnitureGoodsId " + send.furnitureGoodsId +
                      " recycleCoins " + send.recycleCoins +
                      " adtype " + send.adType);
        }

        //请求看广告获取摊位
        public void RequestLookAdGetStall()
        {
            C2SAdAddStall send = new C2SAdAddStall();
            send.adType = GameConst.AD_HOME_EXPO_ADD_MERCHANT;
            NetManager.Instance.Send(Game.STALL_AD_GAIN, 0F, send);
            // The flag is cleared as soon as the request goes out, without waiting for the reply.
            IsRefreshGoods = false;
            Debug.Log("HomeExpoDataManager.RequestLookAdGetStall adType " + send.adType);
        }

        //响应看广告获取摊位
        public void ResponseLookAdGetStall(ByteBuf msg)
        {
            // The reply is not checked for failure, and existing stalls are kept. Any stall id it
            // returns must not already be in MyGoods, or CreateData's Add throws.
            S2CAdAddStall decode = ProtoUtil.Decode<S2CAdAddStall>(msg);
            for (int i = 0; i < decode.stall.Count; i++)
            {
                OneStall os = decode.stall[i];
                CreateData(os);
            }

            Singleton<SignalManager>.Instance.ReflashHomeExpoStalllist.Dispatch();
        }

        #endregion
    }
}
