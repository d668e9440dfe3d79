/*
 * Keeps the client's copy of trade points and trade personnel and fills it from server responses.
 * Init must run first, because it registers the response handlers. After that, RequestTradeData
 * asks the server for the point list. Each handler decodes a message, replaces entries in
 * tradePointDic or tradePersonDic, and recomputes the point's timing fields through
 * UpdateTradePointData. Most handlers then dispatch update signals together with the red-tip flag
 * from CheckRedTip. The output, unlock and reward helpers combine this live data with static
 * config tables. Personnel output is looked up through the level map that PersonLevelConfigDic
 * builds on first use.
 */
using System.Collections.Generic;
using UnityEngine;

using cocosocket4unity;
using ProtoVO;
using Tiny.Config;
using Tiny.Network;
using Tiny.UIFrame;
using Tiny.Utility;


namespace Tiny.Gamelogic
{
    public class BusinessManager : Singleton<BusinessManager>
    {
        /// <summary>
        /// 是否接受到了数据并初始化完成
        /// 数据请求时机：进入主界面请求
        /// 只会消息返回OK以后才让点击交易所入口
        /// </summary>
        private Dictionary<Game, bool> needRecvMsgDic = new Dictionary<Game, bool>();

        /// <summary>
        /// 贸易点数据
        /// key tradePointId
        /// </summary>
        public  Dictionary<int, TradePoint> tradePointDic = new Dictionary<int, TradePoint>();

        /// <summary>
        /// 贸易人员数据
        /// key : personId 
        /// </summary>
        public  Dictionary<int, TradePersonnel> tradePersonDic = new Dictionary<int, TradePersonnel>();

        /// <summary>
        /// Stays null until PersonLevelConfigDic is first read. After that it is never rebuilt, so
        /// later config reloads are not picked up.
        /// </summary>
        public Dictionary<int, Dictionary<int, PersonnelLevelConfig>> m_personLevelConfigDic;
        /// <summary>
        /// Builds a two-level lookup: the outer key is the config ID and the inner key is the
        /// level. For example, rows (ID 3, Level 1) and (ID 3, Level 2) become [3][1] and [3][2].
        /// If the same ID and level appear twice, the later row overwrites the earlier one.
        /// </summary>
        public Dictionary<int, Dictionary<int, PersonnelLevelConfig>> PersonLevelConfigDic
        {
            get
            {
                if (m_personLevelConfigDic == null)
                {
                    m_personLevelConfigDic = new Dictionary<int, Dictionary<int, PersonnelLevelConfig>>();                   

                    List<PersonnelLevelConfig> configs = ConfigManager.Instance.GetDataList<PersonnelLevelConfig>();                    

                    for (int i = 0; i < configs.Count; i++)
                    {                        
                        // The inner map for an ID is created the first time that ID appears in the
                        // list.
                        if (!m_personLevelConfigDic.ContainsKey(configs[i].ID))
                        {
                            m_personLevelConfigDic[configs[i].ID] = new Dictionary<int, PersonnelLevelConfig>();
                        }

                        m_personLevelConfigDic[configs[i].ID][configs[i].Level] = configs[i];
                    }
                    
                }

                return m_personLevelConfigDic;
            }
        }

        /// <summary>
        /// 预备把当前地图的Config id 放过来
        /// </summary>
        public int locationStageId = -1;
        

        /// <summary>
        /// Marks the point list as not yet received so that RecvMsg waits for it, then maps each
        /// trade message id to its response handler.
        /// </summary>
        public void Init()
        {
            needRecvMsgDic[ProtoVO.Game.TRADE_POINTS_INFO_LIST] = false;

            Singleton<NetManager>.Instance.AddMsgEvent(ProtoVO.Game.TRADE_POINTS_INFO_LIST, Resp_S2CTradePoints);
            Singleton<NetManager>.Instance.AddMsgEvent(ProtoVO.Game.TRADE_PERSONNEL_LIST, Resp_S2CTradePersonnels);

            Singleton<NetManager>.Instance.AddMsgEvent(ProtoVO.Game.TRADE_CONVENE_PERSONNEL, Resp_S2CConvenePersonnel);
            Singleton<NetManager>.Instance.AddMsgEvent(ProtoVO.Game.TRADE_ASSIGN_PERSONNEL, Resp_S2CAssignPersonnel);
            Singleton<NetManager>.Instance.AddMsgEvent(ProtoVO.Game.TRADE_COMPLETION_REWARD, Resp_S2CompletionReward);
            Singleton<NetManager>.Instance.AddMsgEvent(ProtoVO.Game.TRADE_PROGRESS_SPEEDUP, Resp_S2CProgressSpeedUp);            
        }

        /// <summary>
        /// Sends only the point-list request; the personnel list is handled by
        /// Resp_S2CTradePersonnels when the server sends it.
        /// </summary>
        public void RequestTradeData()
        {
            Debug.Log("进入主界面时请求所有商务相关数据");
            Req_C2STradePoints();

            
            
        }

        /// <summary>
        /// Sets the flag for msgId and logs once every tracked flag is true. Its only effect
        /// besides the flag update is that log line.
        /// </summary>
        public void RecvMsg(Game msgId)
        {
            needRecvMsgDic[msgId] = true;

            bool receiveFinished = true;
            foreach (var item in needRecvMsgDic)
            {
                if (!item.Value)
                    receiveFinished = false;
            }

            if (receiveFinished)
            {
                Debug.Log("[BusinessManager] 贸易相关数据接收完毕");                
            }
        }
        
        /// <summary>
        /// 获取岗位人员所在贸易点的ID，如果没在哪个贸易点，则返回0
        /// </summary>                
        public int GetTradePointId(int personId) 
        {
            // Scans every point's personnel list and returns the key of the first point, in
            // dictionary order, that holds personId. A return value of 0 means not assigned, so a
            // point id of 0 would look the same as no point.
            foreach (var item in tradePointDic)
            {
                for (int j = 0; j < item.Value.personnels.Count; j++)
                {
                    if (item.Value.personnels[j] == personId)
                        return item.Key;
                }                
            }

            return 0;
        }
        /// <summary>
        /// Looks up the point's config by typeId, then the item config of its Resource, and returns
        /// that item's icon.
        /// </summary>
        public Sprite GetTradePointSprite(int typeId)
        {
            TradingPointConfig config = ConfigManager.Instance.Get<TradingPointConfig>(typeId);

            ItemConfig itemConfig = ConfigManager.Instance.Get<ItemConfig>(config.Resource);
            return itemConfig.iconSprite;
        }

        /// <summary>
        /// 获取已经解锁的贸易点列表
        /// </summary>        
        public List<TradingPointConfig> GetUnlockPointList() 
        {
            // Keeps config-list order and adds only the points that pass both unlock checks.
            List<TradingPointConfig> configList = new List<TradingPointConfig>();
            

            List<TradingPointConfig> allConfigList = ConfigManager.Instance.GetDataList<TradingPointConfig>();

            foreach (var item in allConfigList)
            {
                if(IsTradePointUnlock(item.TypeId))
                {
                    configList.Add(item);
                }
            }

            return configList;
        }

        /// <summary>
        /// The sequence check runs only when the base conditions already pass, which avoids walking
        /// earlier sequences for a point that is locked anyway.
        /// </summary>
        public bool IsTradePointUnlock(int typeId)
        {
            bool unlockBase = IsUnlockBase(typeId);
            bool unlockSequence = false;
            if(unlockBase)
                unlockSequence = IsUnlockSequence(typeId);
            return unlockBase && unlockSequence;
        }

        /// <summary>
        /// Both conditions must hold. The count from CountCardLevels for unlockCardType must be at
        /// least unlockCardLevel, and the player level must be at least UnlockLevel. For example,
        /// unlockCardLevel 5 with a count of 4 stays locked even at a high player level.
        /// </summary>
        public bool IsUnlockBase(int typeId)
        {
            TradingPointConfig config = ConfigManager.Instance.Get<TradingPointConfig>(typeId);
            bool unlockTech = false;

            int countCardLevel = ContextBase<TechnologyContext>.Instance.GetModel<TechnologyModel>().CountCardLevels(config.unlockCardType);
            if (countCardLevel >= config.unlockCardLevel)
                unlockTech = true;

            bool unlockLevel = false;
            if(Singleton<GameData>.Instance.playerInfo.level >= config.UnlockLevel)
            {
                unlockLevel = true;
            }

            return unlockTech && unlockLevel;
        }

        /// <summary>
        /// 前面顺序的贸易点是否都已达到解锁条件
        /// </summary>        
        public bool IsUnlockSequence(int typeId)
        {
            // Walks the configs with sequences UnlockSequence-1 down to 1, and each must pass
            // IsUnlockBase. For example, sequence 3 checks sequences 2 and 1, while sequence 1
            // skips the loop and returns true. Every sequence number below this point's sequence
            // must exist in the config, because nextConfig is dereferenced without a null check.
            TradingPointConfig config = ConfigManager.Instance.Get<TradingPointConfig>(typeId);

            bool unlockNextSequence = true;            
            //贸易点解锁是从后往前
            for (int i = config.UnlockSequence - 1; i > 0 ; i--)
            {
                TradingPointConfig nextConfig = GetTradingPointConfigForSequence(i);
                if (!IsUnlockBase(nextConfig.TypeId))
                {
                    unlockNextSequence = false;
                    break;
                }
            }

            return unlockNextSequence;
        }

        /// <summary>
        /// Returns the first config whose UnlockSequence equals the argument, or null when none
        /// matches.
        /// </summary>
        public TradingPointConfig GetTradingPointConfigForSequence(int sequence)
        {
            List<TradingPointConfig> allCfgList = ConfigManager.Instance.GetDataList<TradingPointConfig>();
            for (int i = 0; i < allCfgList.Count; i++)
            {
                if (allCfgList[i].UnlockSequence == sequence)
                {
                    return allCfgList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 每分钟的总产出       
        /// </summary>
        /// <param name="tp"></param>
        /// <returns></returns>
        public int GetTradePointOutputMinute(TradePoint tp) 
        {
            int total = 0;
            for (int i = 0; i < tp.personnels.Count; i++)
            {
                TradePersonnel tradePerson = tradePersonDic[tp.personnels[i]];

                PersonnelLevelConfig lc = PersonLevelConfigDic[tradePerson.personnelId][tradePerson.level];
                int personOutput = lc.Output * lc.Efficiency / 100 / 60; //每分钟的产出
                total += personOutput;
            }
            return total;
        }

        /// <summary>
        /// 每小时的总产出       
        /// </summary>
        /// <param name="tp"></param>
        /// <returns></returns>
        public int GetTradePointOutputOur(TradePoint tp) 
        {
            // Multiplies the already truncated per-minute value, so a point whose minute output
            // truncates to 0 also shows 0 per hour.
            return GetTradePointOutputMinute(tp) * 60;
        }


        /// <summary>
        /// Applies the resource buff to the per-minute total; GetTradePointOutputOurWithBuff below
        /// does the same for the hourly total.
        /// </summary>
        public int GetTradePointOutputMinuteWithBuff(TradePoint tp)
        {
            return GetTradePointOutputWithBuff(GetTradePointOutputMinute(tp), tp);
        }

        public int GetTradePointOutputOurWithBuff(TradePoint tp)
        {
            return GetTradePointOutputWithBuff(GetTradePointOutputOur(tp), tp);
        }

        /// <summary>
        /// The buff's y component acts as a fractional multiplier and x as a flat addition, and the
        /// cast truncates the result. For example, value 20 with y 0.5 and x 3 gives 20*1.5+3 = 33.
        /// The trade point config is keyed by tp.tradePointId, and the buff is looked up by that
        /// config's Resource item.
        /// </summary>
        public int GetTradePointOutputWithBuff(int value, TradePoint tp)
        {
            TradingPointConfig config = ConfigManager.Instance.Get<TradingPointConfig>(tp.tradePointId);
            Vector2 addValue = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.BUSINESS_EXPLORE, BuffEffectType.ITEM_COUNT_ADDITION, config.Resource);            

            return (int)(value * (1 + addValue.y) + addValue.x);
        }

        /// <summary>
        /// Hourly output for one person, without any buff. Dividing by 60 and then multiplying by
        /// 60 rounds down to a multiple of 60, for example 1100/60 = 18, times 60 = 1080, so it
        /// matches the per-point hourly figure for a single person.
        /// </summary>
        public int GetPersonOutput(TradePersonnel person)
        {
            PersonnelLevelConfig lc = PersonLevelConfigDic[person.personnelId][person.level];
            int personOutput = lc.Output * lc.Efficiency / 100 / 60 * 60; //每小时的产出

            return personOutput;
        }

        /// <summary>
        /// Same lookup as the output methods; a missing personnel id or level throws
        /// KeyNotFoundException.
        /// </summary>
        public PersonnelLevelConfig GetPersonLevelConfig(TradePersonnel person)
        {
            return PersonLevelConfigDic[person.personnelId][person.level];
        }

        /// <summary>
        /// Returns true when any point's progress is exactly 100, meaning its reward can be
        /// claimed. It also returns true when an unlocked point either has no server entry or has
        /// no personnel assigned; hasComplete carries both cases.
        /// </summary>
        public bool CheckRedTip()
        {
            bool hasRedTip = false;
            bool hasComplete = false, unlockPointNotSent = false;

            //是否能领取奖励
            foreach (var item in tradePointDic)
            {
                if (item.Value.progress == 100)
                {
                    hasComplete = true;
                    break;
                }
            }
            //是否有已经解锁的地点没有安排人
            List<TradingPointConfig> configList = GetUnlockPointList();
            if (configList.Count > 0)
            {
                foreach (var item in configList)
                {
                    // An unlocked config with no entry in tradePointDic counts as unstaffed,
                    // because the server sends only points it knows.
                    if (!tradePointDic.ContainsKey(item.TypeId) || tradePointDic[item.TypeId].personnels.Count == 0)
                    {
                        unlockPointNotSent = true;
                        break;
                    }
                }
                if (unlockPointNotSent)
                {
                    hasComplete = true;
                }
            }                       

            if (hasComplete)
                hasRedTip = true;

            return hasRedTip;
        }

        /// <summary>
        /// 更新贸易点权威数据
        /// 1. 服务器通知
        /// </summary>        
        public void UpdateTradePointData(TradePoint tpData, bool isSyncProgress)
        {            
            // Timing is derived only for a staffed point that has a start time; otherwise only
            // totalTime is set.
            if (tpData.personnels.Count > 0 && tpData.startTime > 0)
            {
                // Elapsed seconds since the start, measured on the server-synced clock.
                int passInSec = Tools.GetSyncServerTime() - tpData.startTime;
                if (passInSec > 0)
                {
                    // refreshOutputTime is the position within the current minute minus 2, giving
                    // a range of -2 to 57. For example, 125 s elapsed gives 5 - 2 = 3. When the
                    // elapsed time is 0 or less, the decoded value is kept.
                    int mod = passInSec % 60;

                    tpData.refreshOutputTime = mod - 2;

                    Debug.LogFormat("[BusinessManager] 计算刷新时间 tradePointId = {0}, refreshOutputTime = {1}", tpData.tradePointId, tpData.refreshOutputTime);
                }
                // A finished point has its refresh timer reset to 0.
                if (tpData.progress == 100)
                {
                    tpData.refreshOutputTime = 0;
                }


                TradingPointConfig config = ConfigManager.Instance.Get<TradingPointConfig>(tpData.tradePointId);
                // The base duration converts NegotiateTime from minutes to seconds.
                int secondTime = config.NegotiateTime * 60;

                // Accelerate is indexed by the personnel count minus one, so it needs at least as
                // many entries as the point can hold personnel.
                int acceleration = config.Accelerate[tpData.personnels.Count - 1];

                // The duration is shortened by the acceleration percentage. For example,
                // NegotiateTime 30 gives 1800 s, and acceleration 20 gives 0.8*1800 = 1440 s, so
                // endTime is startTime + 1440.
                int afterAcceleration = (int)((100 - acceleration) / 100.0f * secondTime);


                tpData.endTime = tpData.startTime + afterAcceleration;
                tpData.totalTime = afterAcceleration;

                Debug.LogFormat("[BusinessManager] 关卡结束时间 tradePointId = {0}, endTime = {1}", tpData.tradePointId, tpData.endTime);

                //计算每秒进度，百分比
                float minTime = afterAcceleration / 60f;
                float leftProgress = 100 - tpData.progress;
                float thisDiSec = minTime * leftProgress / 100; //每次流动需要的秒数

                float progressDifPerMin = 100 / minTime; //每分钟进度绝对差值
                tpData.progressPerSec = progressDifPerMin / 60; //每秒进度绝对差值

                // When true, the client-side progress is reset to the server value. When false,
                // the handlers keep the clientProgress they copied from the previous entry.
                if(isSyncProgress)
                    tpData.clientProgress = tpData.progress;

                Debug.LogFormat("[BusinessManager] 当前服务器进度progress = {0}， 每秒进度progressPerSec = {1}", tpData.progress, tpData.progressPerSec);


            }
            else //没有人
            {

                // An unstaffed point gets the unaccelerated duration; endTime and progressPerSec
                // are left as decoded.
                TradingPointConfig config = ConfigManager.Instance.Get<TradingPointConfig>(tpData.tradePointId);
                tpData.totalTime = config.NegotiateTime * 60;

            }
        }

        /// <summary>
        /// Any progress below 100 counts as not complete, and 100 or above counts as complete.
        /// </summary>
        public StopTalkType GetStopTalkType(TradePoint tpData)
        {
            StopTalkType t;
            //判断是否已经完成
            if (tpData.progress < 100)
            {
                t = StopTalkType.notComplete;
            }
            else
            {
                t = StopTalkType.complete;
            }

            return t;           
        }

        /// <summary>
        /// Builds the preview list shown when stopping a negotiation.
        /// </summary>
        public List<ItemData> GetAllReward(TradePoint tpData)
        {
            List<ItemData> reList = new List<ItemData>();

            TradingPointConfig config = ConfigManager.Instance.Get<TradingPointConfig>(tpData.tradePointId);

            //成就奖励
            for (int i = 0; i < config.NegotiateReward.Count; i++)
            {
                // Each entry has the form threshold_itemTypeId. Every entry whose threshold is at
                // or below progress adds one item; for example, "50_1001" at progress 60 adds item
                // 1001 with count 1. A malformed entry makes int.Parse throw.
                string info = config.NegotiateReward[i];

                int complete = int.Parse(info.Split('_')[0]);
                int reward = int.Parse(info.Split('_')[1]);

                if (complete <= tpData.progress)
                {
                    ItemData itemData = new ItemData();
                    itemData.typeId = reward;
                    itemData.count = 1;
                    reList.Add(itemData);                    
                }
                
            }

            //可以领取的现金
            if (tpData.currentOutputShow > 0)
            {
                ItemData itemData = new ItemData();
                itemData.typeId = config.Resource;
                itemData.count = tpData.currentOutputShow;
                reList.Add(itemData);
                
            }

            return reList;
        }


        #region 弹框
        /// <summary>
        /// Opens the popup, fills it from the point's completion state and rewards, then assigns
        /// the callback to run on confirm.
        /// </summary>
        public void ShowStopTalkPopupBoxView(System.Action confirmAction, TradePoint tpData)
        {
            StopTalkPopupBoxView view = MonoSingleton<UIManager>.Instance.Open<PopupBoxContext>().Show<StopTalkPopupBoxView>();
            view.UpdateSelf(GetStopTalkType(tpData), GetAllReward(tpData));
            view.confirmAction = confirmAction;
        }
        #endregion

        #region C2S
        /// <summary>
        /// 请求贸易点信息列表
        /// </summary>        
        public void Req_C2STradePoints()
        {
            // The request carries no fields; the reply is handled by Resp_S2CTradePoints.
            C2STradePoints req = new C2STradePoints();
            Debug.Log("[BusinessManager] 请求贸易点信息列表");
            Singleton<NetManager>.Instance.Send<C2STradePoints>(ProtoVO.Game.TRADE_POINTS_INFO_LIST, 0, req);

        }

        /// <summary>
        /// personId and operation are sent unchanged; the reply is handled by
        /// Resp_S2CConvenePersonnel.
        /// </summary>
        public void Req_C2SConvenePersonnel(int personId, int operation)
        {
            C2SConvenePersonnel req = new C2SConvenePersonnel();
            req.personnelId = personId;
            req.operation = operation;

            Debug.LogFormat("[BusinessManager] 请求招募和升级人员 personId = {0}, operation = {1}", personId, operation);
            Singleton<NetManager>.Instance.Send<C2SConvenePersonnel>(ProtoVO.Game.TRADE_CONVENE_PERSONNEL, 0, req);
        }
        /// <summary>
        /// addOrRemove is sent unchanged; the reply is handled by Resp_S2CAssignPersonnel.
        /// </summary>
        public void Req_C2SAssignPersonnel(int personId, int tradePointId, int addOrRemove)
        {
            C2SAssignPersonnel req = new C2SAssignPersonnel();
            req.personnelId = personId;
            req.tradePointId = tradePointId;
            req.addOrRemove = addOrRemove;

            Debug.LogFormat("[BusinessManager] 请求分配人员采购 personId = {0}, tradePointId = {1}, addOrRemove = {2}", personId, tradePointId, addOrRemove);
            Singleton<NetManager>.Instance.Send<C2SAssignPersonnel>(ProtoVO.Game.TRADE_ASSIGN_PERSONNEL, 0, req);
        }

        /// <summary>
        /// The reply is handled by Resp_S2CompletionReward.
        /// </summary>
        public void Req_C2SCompletionReward(int tradePointId)
        {
            C2SCompletionReward req = new C2SCompletionReward();
            req.tradePointId = tradePointId;

            Debug.LogFormat("[BusinessManager] 请求完成奖励 tradePointId = {0}", tradePointId);
            Singleton<NetManager>.Instance.Send<C2SCompletionReward>(ProtoVO.Game.TRADE_COMPLETION_REWARD, 0, req);
        }

        /// <summary>
        /// The reply is handled by Resp_S2CProgressSpeedUp.
        /// </summary>
        public void Req_C2SProgressSpeedUp(int tradePointId, int adTypeId)
        {
            C2SProgressSpeedUp req = new C2SProgressSpeedUp();
            req.tradePointId = tradePointId;
            req.adTypeId = adTypeId;

            Debug.LogFormat("[BusinessManager] 请求看广告加进度 tradePointId = {0}, adTypeId = {1}", tradePointId, adTypeId);
            Singleton<NetManager>.Instance.Send(ProtoVO.Game.TRADE_PROGRESS_SPEEDUP, 0, req);
        }


        #endregion
        #region S2C

        

        #region 返回贸易点信息列表
        private void Resp_S2CTradePoints(ByteBuf msg)
        {
            // Clearing first means that any point missing from the response is removed from the
            // client copy.
            tradePointDic.Clear();

            S2CTradePoints resp = ProtoUtil.Decode<S2CTradePoints>(msg);
            Debug.Log("[BusinessManager] 返回贸易点信息列表 count = " + resp.tradePoints.Count);
            foreach (var item in resp.tradePoints)
            {
                this.tradePointDic[item.tradePointId] = item;

                // Passing true resets each point's clientProgress to the server progress, because
                // a full list replaces all local state.
                UpdateTradePointData(item, true);
                DebugLogTradePoint(item);
            }

            // Marks the list as received; the red tip is computed only after the dictionary is
            // refilled.
            RecvMsg(Game.TRADE_POINTS_INFO_LIST);

            Singleton<SignalManager>.Instance.UpdateTradePointList.Dispatch();
            Singleton<SignalManager>.Instance.updateTradeRedTip.Dispatch(CheckRedTip());
        }

        void DebugLogTradePoint(TradePoint tp)
        {
            Debug.LogFormat("tradePointId = {0}, progress = {1}, personnels = {2}, inventory = {3}, currentOutput = {4}, startTime = {5}", 
                tp.tradePointId, 
                tp.progress,
                tp.personnels.Count,
                tp.inventory,
                tp.currentOutput,
                tp.startTime);
        }

        void DebugLogTradePerson(TradePersonnel tp)
        {
            Debug.LogFormat("personnelId = {0}, level = {1}", tp.personnelId, tp.level);
        }

        #endregion  

        #region 返回商务人员列表
        private void Resp_S2CTradePersonnels(ByteBuf msg)
        {
            // Replaces the whole personnel set. Unlike the other handlers, this one dispatches no
            // signal.
            tradePersonDic.Clear();

            S2CTradePersonnels resp = ProtoUtil.Decode<S2CTradePersonnels>(msg);
            Debug.Log("[BusinessManager] 返回商务人员列表 count = " + resp.tradePersonnels.Count);
            foreach (var item in resp.tradePersonnels)
            {
                this.tradePersonDic[item.personnelId] = item;

                DebugLogTradePerson(item);
            }
        }  
        #endregion

        #region 返回招募人员与升级
        private void Resp_S2CConvenePersonnel(ByteBuf msg)
        {
            S2CConvenePersonnel resp = ProtoUtil.Decode<S2CConvenePersonnel>(msg);
            Debug.LogFormat("[BusinessManager] 返回招募和升级人员 personId = {0}, level = {1}", resp.tradePersonnels.personnelId, resp.tradePersonnels.level);            

            // Inserts a newly recruited person or replaces an upgraded one with the server's
            // record.
            this.tradePersonDic[resp.tradePersonnels.personnelId] = resp.tradePersonnels;

            Singleton<SignalManager>.Instance.UpdateTradePerson.Dispatch();
        }  
        #endregion     

        #region 返回分配人员采购
        private void Resp_S2CAssignPersonnel(ByteBuf msg)
        {
            S2CAssignPersonnel resp = ProtoUtil.Decode<S2CAssignPersonnel>(msg);
            Debug.LogFormat("[BusinessManager] 返回分配人员采购 tradePoint = {0}, startOff = {1}", resp.tradePoint.tradePointId, resp.startOff);

            DebugLogTradePoint(resp.tradePoint);

            // Copies the old entry's clientProgress onto the decoded point before it replaces the
            // entry, so the displayed progress is not lost. The copy must come before
            // UpdateTradePointData, which keeps this value when startOff is false.
            if (tradePointDic.ContainsKey(resp.tradePoint.tradePointId))
            {                
                resp.tradePoint.clientProgress = tradePointDic[resp.tradePoint.tradePointId].clientProgress;
            }
            this.tradePointDic[resp.tradePoint.tradePointId] = resp.tradePoint;
            
            // Server progress is adopted only when startOff is true.
            UpdateTradePointData(resp.tradePoint, resp.startOff);
                        
            Singleton<SignalManager>.Instance.UpdateTradePerson.Dispatch();
            Singleton<SignalManager>.Instance.UpdateTradePointList.Dispatch();
            Singleton<SignalManager>.Instance.updateTradeRedTip.Dispatch(CheckRedTip());
        }
        #endregion

        #region 返回完成奖励
        private void Resp_S2CompletionReward(ByteBuf msg)
        {
            S2CompletionReward resp = ProtoUtil.Decode<S2CompletionReward>(msg);
            Debug.LogFormat("[BusinessManager] 返回完成奖励 tradePoint = {0}", resp.tradePoint);            
            DebugLogTradePoint(resp.tradePoint);

            // Carries over clientProgress as in the assign handler. The sync flag below is false,
            // so the carried value stays in place.
            if (tradePointDic.ContainsKey(resp.tradePoint.tradePointId))
            {
                resp.tradePoint.clientProgress = tradePointDic[resp.tradePoint.tradePointId].clientProgress;
            }

            this.tradePointDic[resp.tradePoint.tradePointId] = resp.tradePoint;

            UpdateTradePointData(resp.tradePoint, false);            

            Singleton<SignalManager>.Instance.UpdateTradePointList.Dispatch();
            Singleton<SignalManager>.Instance.updateTradeRedTip.Dispatch(CheckRedTip());
        }
        #endregion

        #region 返回看广告加进度
        private void Resp_S2CProgressSpeedUp(ByteBuf msg)
        {
            S2CProgressSpeedUp resp = ProtoUtil.Decode<S2CProgressSpeedUp>(msg);
            Debug.LogFormat("[BusinessManager] 返回看广告加进度 tradePoint = {0}", resp.tradePoint);
            DebugLogTradePoint(resp.tradePoint);

            // The carried clientProgress is overwritten right away, because UpdateTradePointData
            // runs with sync enabled.
            if (tradePointDic.ContainsKey(resp.tradePoint.tradePointId))
            {
                resp.tradePoint.clientProgress = tradePointDic[resp.tradePoint.tradePointId].clientProgress;
            }

            this.tradePointDic[resp.tradePoint.tradePointId] = resp.tradePoint;

            UpdateTradePointData(resp.tradePoint, true);

            Singleton<SignalManager>.Instance.UpdateTradePointList.Dispatch();
            Singleton<SignalManager>.Instance.updateTradeRedTip.Dispatch(CheckRedTip());
        }
        #endregion

        #endregion

    }
}
