/*
 * Keeps the client's copy of the player's technology cards and answers red-dot and buff questions
 * about them. Server messages for the full card list and for card updates replace entries by card
 * id in netCardInfoList. Updates also mark cards that were not held before as new in
 * cardInfoRecordDic, which is saved as JSON per player name and reloaded when the login-end signal
 * fires. Each second UpdatePerSecond combines the model's hang-up check with the upgrade and
 * new-card checks to drive showRedSignal. Other code reads buffs through GetBuffValue, which sums
 * card buffs into a flat part and a ratio part, and applies them with CountBuffValue or
 * ServiceTimeBuffVal.
 */
using cocosocket4unity;
using Newtonsoft.Json;
using ProtoVO;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using System.IO;
using Tiny.Config;
using Tiny.Network;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 科技界面上下文
    /// </summary>
    public class TechnologyContext : ContextBase<TechnologyContext>, IContext
    {

        public static Signal<int> clickLevelBtnSignal = new Signal<int>();//等级加速按钮
        public static Signal clickCardMasterBtnSignal = new Signal();//卡牌大师按钮
        /// <summary>
        /// 缓存卡牌Id红点状态
        /// </summary>
        private Dictionary<int, bool> cardInfoRecordDic = new Dictionary<int, bool>();
        /// <summary>
        /// 网络科技卡牌信息
        /// </summary>
        public List<TechCardInfo> netCardInfoList = new List<TechCardInfo>();
        /// <summary>
        /// 是否显示红点
        /// </summary>
        public Signal<bool> showRedSignal = new Signal<bool>();

        #region 系统函数
        /// <summary>
        /// 卡牌存档路径
        /// </summary>
        private string savePath { get { return Application.persistentDataPath + "/GameData"; } }

        protected override string resourceskey { get { return "TechnologyView"; } }
        protected override System.Type viewType { get { return typeof(TechnologyView); } }

        protected override UILayer canvasLayer { get { return UILayer.UITop; } }

        protected override void Awake()
        {
            base.Awake();
            // Both handlers stay registered for the context's lifetime and are removed by message
            // id in OnDestroy. TECH_CARDS_LIST goes to UpdateCardInfo, which never touches the
            // new-card record, while TECH_CARDS_UPDATE goes to AddCardInfo, which does.
            NetManager.Instance.AddMsgEvent(ProtoVO.Game.TECH_CARDS_LIST, new System.Action<ByteBuf>(UpdateCardInfo));
            NetManager.Instance.AddMsgEvent(ProtoVO.Game.TECH_CARDS_UPDATE, new System.Action<ByteBuf>(AddCardInfo));

            // The new-card record is stored per player name, so it is reloaded by OnLoginEnd after
            // each login rather than read once here.
            SignalManager.Instance.loginServerEnd.AddListener(OnLoginEnd);
        }
        protected override void UpdatePerSecond()
        {
            base.UpdatePerSecond();

            //当没有解锁科技功能一直隐藏红点 和解锁条件
            if (GetCardCount() <= 0)
            {
                // With no unlocked card (none with a positive id), the dot is forced off even when
                // the hang-up timer is full.
                showRedSignal.Dispatch(false);
                return;
            }

            // The hang-up check here runs in any game state, while GetCardInfoListRecord reports
            // nothing outside GameState.MainGame. Outside the main game, only a full hang-up timer
            // lights the dot.
            if (GetModel<TechnologyModel>().IsShowMaxMoneyRed() || GetCardInfoListRecord())
            {
                showRedSignal.Dispatch(true);
                return;
            }
            showRedSignal.Dispatch(false);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            NetManager.Instance.RemoveMsgEvent(ProtoVO.Game.TECH_CARDS_LIST);
            NetManager.Instance.RemoveMsgEvent(ProtoVO.Game.TECH_CARDS_UPDATE);
            SignalManager.Instance.loginServerEnd.RemoveListener(OnLoginEnd);

        }
        #endregion

        /// <summary>
        /// 刷新卡牌通知
        /// </summary>
        private void UpdateCardInfo(ByteBuf msg)
        {
            // Handles a full list. Each incoming card replaces any entry with the same cardId, so
            // the list keeps at most one entry per id. Cards absent from the message are kept, and
            // neither the new-card record nor the open view is touched.
            S2CTechCards techCards = ProtoUtil.Decode<S2CTechCards>(msg);
            for (int i = 0; i < techCards.cardInfos.Count; i++)
            {
                TechCardInfo netCardInfo = netCardInfoList.Find(x => x.cardId.Equals(techCards.cardInfos[i].cardId));
                if (netCardInfo != null)
                {
                    netCardInfoList.Remove(netCardInfo);
                }
                netCardInfoList.Add(techCards.cardInfos[i]);

                // additionVal is stored in thousandths, so 250 is logged as 0.25.
                Debug.LogWarning("<color=#ff0000>Buff buffId=" + techCards.cardInfos[i].buffData.buffId + "  加成比例=" + (techCards.cardInfos[i].buffData.additionVal / 1000f)
                    + " 加成值=" + techCards.cardInfos[i].buffData.additionType + "</color>");
            }
            Debug.LogWarning("卡牌数据刷新,UpdateCardInfo Count=" + techCards.cardInfos.Count);
        }

        /// <summary>
        /// 添加卡牌信息通知
        /// </summary>
        private void AddCardInfo(ByteBuf msg)
        {
            S2CUpdateTechCards techCards = ProtoUtil.Decode<S2CUpdateTechCards>(msg);
            for (int i = 0; i < techCards.cardInfos.Count; i++)
            {
                TechCardInfo cardInfo = techCards.cardInfos[i];
                TechCardInfo netCardInfo = netCardInfoList.Find(x => x.cardId.Equals(techCards.cardInfos[i].cardId));
                // A card not yet in the list is being gained now. If its id is already in the
                // record (loaded from the save file or set earlier), it is marked seen. Only an id
                // never recorded is added as true, which lights the new-card dot until
                // SetCardInfoRecord clears it.
                if (netCardInfo == null)
                {
                    if (cardInfoRecordDic.ContainsKey(cardInfo.cardId))
                    {
                        cardInfoRecordDic[cardInfo.cardId] = false;
                    }
                    else
                    {
                        //当卡牌之前没有这张卡，做记录提供红点提示
                        cardInfoRecordDic.Add(cardInfo.cardId, true);
                    }
                }
                else
                {
                    // Known card: the old entry is dropped so the entry added below replaces it.
                    netCardInfoList.Remove(netCardInfo);
                }
                netCardInfoList.Add(cardInfo);

                Debug.LogWarning("<color=#ff0000>Buff buffId=" + cardInfo.buffData.buffId + "  加成比例=" + (cardInfo.buffData.additionVal / 1000f)
                    + " 加成值=" + cardInfo.buffData.additionType + "</color>");

                // The open view is refreshed card by card; with no view open, only the data
                // changes.
                if (HasView<TechnologyView>())
                {
                    GetView<TechnologyView>().UpdateView(techCards.cardInfos[i]);
                }
            }
            Debug.LogWarning("卡牌数据刷新,AddCardInfo Count=" + techCards.cardInfos.Count);
            // Saved once after the whole batch, so the file holds every id from this message.
            SaveCardInfoRecord();
        }

        /// <summary>
        /// 保存卡牌信息记录
        /// </summary>
        private void SaveCardInfoRecord()
        {
            // The folder is named after the player, so playerInfo.name must be set before any
            // save. The file is overwritten in full each time.
            if (!Directory.Exists(savePath + "/" + Singleton<GameData>.Instance.playerInfo.name))
            {
                Directory.CreateDirectory(savePath + "/" + Singleton<GameData>.Instance.playerInfo.name);
            }
            string s = JsonConvert.SerializeObject(cardInfoRecordDic);
            File.WriteAllText(savePath + "/" + Singleton<GameData>.Instance.playerInfo.name + "/CardInfoRecord.txt", s);
        }

        /// <summary>
        /// 登录成功回调
        /// </summary>
        private void OnLoginEnd()
        {
            // The previous player's record is dropped first. If this player has no file, the
            // record stays empty and every card gained later counts as new.
            cardInfoRecordDic.Clear();
            if (File.Exists(savePath + "/" + Singleton<GameData>.Instance.playerInfo.name + "/CardInfoRecord.txt"))
            {
                string s = File.ReadAllText(savePath + "/" + Singleton<GameData>.Instance.playerInfo.name + "/CardInfoRecord.txt");
                cardInfoRecordDic = JsonConvert.DeserializeObject<Dictionary<int, bool>>(s);
            }
        }
        #region 公共函数

        /// <summary>
        /// 获取网路卡牌信息
        /// </summary>
        public TechCardInfo GetNetCardInfo(int cardId)
        {
            // Returns the first entry with this id, or null when the player does not hold the
            // card.
            return netCardInfoList.Find(x => x.cardId.Equals(cardId));
        }

        /// <summary>
        /// 获取卡牌信息缓存记录
        /// </summary>
        public bool GetCardInfoRecord(int cardId)
        {
            // Ids never recorded count as no dot.
            if (!cardInfoRecordDic.ContainsKey(cardId))
            {
                return false;
            }
            return cardInfoRecordDic[cardId];
        }

        /// <summary>
        /// 获取类型卡牌红点
        /// </summary>
        public bool GetCardTypeRecord(int type)
        {
            // Red dot for one card type: true if any unlocked card of that type can be upgraded
            // now, or if one of them is still marked new.
            if (GetCardCount() <= 0)
            {
                return false;
            }

            List<TechCardInfo> list = GetCardList(type);
            //检测数量红点
            for (int i = 0; i < list.Count; i++)
            {
                TechCardInfo cardInfo = list[i];
                // The upgrade row keyed by the card's current level supplies the required card
                // count Nums and the Cost.
                CardUpgradeConfig upgradeConfig = Singleton<ConfigManager>.Instance.Get<CardConfig>(cardInfo.cardId).cardUpgradeCfgDic[cardInfo.level];


                // A null row ends the whole check with false, so later cards of the type are not
                // examined.
                if (upgradeConfig == null)
                {
                    return false;
                }
                // Cost "-1" means only the card count matters.
                if (upgradeConfig.Cost == "-1")
                {
                    if (cardInfo.currentNums >= upgradeConfig.Nums)
                    {
                        return true;
                    }
                }
                else
                {
                    // Otherwise Cost has the form "id_amount": "3_500" parses to currency 3 and
                    // amount 500, and both the money and the card count must suffice.
                    int costId = int.Parse(upgradeConfig.Cost.Split('_')[0]); //货币ID
                    int costNum = int.Parse(upgradeConfig.Cost.Split('_')[1]);//货币数量
                    if (Singleton<GameData>.Instance.CheckMoney(costId, costNum) && cardInfo.currentNums >= upgradeConfig.Nums)
                    {
                        return true;
                    }
                }
            }

            // New-card check, limited to ids in this type's unlocked list that are positive and
            // still marked true.
            foreach (KeyValuePair<int, bool> kvp in cardInfoRecordDic)
            {
                //解锁卡牌
                if ((list.Find(x => x.cardId.Equals(kvp.Key))) != null
                    && kvp.Key > 0 && kvp.Value)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 获取是否有要升级的卡牌
        /// </summary>
        public bool GetCardInfoListRecord()
        {
            // Runs the same checks as GetCardTypeRecord over every unlocked card, but only in the
            // main game state, and a full hang-up timer also counts.
            if (MonoSingleton<GameManager>.Instance.curGameState != GameState.MainGame)
            {
                return false;
            }

            if (GetCardCount() <= 0)
            {
                return false;
            }

            if (GetModel<TechnologyModel>().IsShowMaxMoneyRed())
            {
                return true;
            }

            List<TechCardInfo> list = GetCardList();

            //检测数量红点
            for (int i = 0; i < list.Count; i++)
            {
                TechCardInfo cardInfo = list[i];
                CardUpgradeConfig upgradeConfig = Singleton<ConfigManager>.Instance.Get<CardConfig>(cardInfo.cardId).cardUpgradeCfgDic[cardInfo.level];


                if (upgradeConfig == null)
                {
                    return false;
                }
                if (upgradeConfig.Cost == "-1")
                {
                    if (cardInfo.currentNums >= upgradeConfig.Nums)
                    {
                        return true;
                    }
                }
                else
                {
                    int costId = int.Parse(upgradeConfig.Cost.Split('_')[0]); //货币ID
                    int costNum = int.Parse(upgradeConfig.Cost.Split('_')[1]);//货币数量
                    if (Singleton<GameData>.Instance.CheckMoney(costId, costNum) && cardInfo.currentNums >= upgradeConfig.Nums)
                    {
                        return true;
                    }
                }
            }

            // Unlike the per-type check, any positive id still marked new lights the dot, whether
            // or not it is in the unlocked list.
            foreach (KeyValuePair<int, bool> kvp in cardInfoRecordDic)
            {
                //解锁卡牌
                if (kvp.Key > 0 && kvp.Value)
                {
                    return true;
                }
            }


            return false;
        }
        public void SetCardInfoRecord(int cardId)
        {
            // Marks the card seen (adding the id if absent) and saves at once, which clears its
            // part of both the per-type and the overall dot.
            cardInfoRecordDic[cardId] = false;
            SaveCardInfoRecord();
        }
        #endregion

        #region 工具函数
        /// <summary>
        /// 获取当前Buff值
        /// </summary>
        public Vector2 GetBuffValue(BuffTarget target, BuffEffectType type, int childId = -1)
        {
            // Only cards whose buff targets this object and effect type contribute.
            List<TechCardInfo> buffList = netCardInfoList.FindAll(x => x.buffData.objectId.Equals((int)target) && x.buffData.effectType.Equals((int)type));
            Vector2 buff = Vector2.zero;
            for (int i = 0; i < buffList.Count; i++)
            {
                TechCardInfo curCardInfo = buffList[i];
                // A subObjectId containing -1 applies to every child; otherwise the card must list
                // childId. With the default childId of -1, only such global buffs count.
                if (curCardInfo.buffData.subObjectId.Contains(-1))
                {
                    // additionType 0 adds to x (flat) and any other value adds to y (ratio), both
                    // converted from thousandths. A card with type 0 and 5000 plus one with type 1
                    // and 200 give (5, 0.2).
                    if (curCardInfo.buffData.additionType == 0)
                    {
                        buff.x = buff.x + curCardInfo.buffData.additionVal / 1000f;
                    }
                    else
                    {
                        buff.y = buff.y + curCardInfo.buffData.additionVal / 1000f;
                    }
                }
                else if (curCardInfo.buffData.subObjectId.Contains(childId))
                {
                    if (curCardInfo.buffData.additionType == 0)
                    {
                        buff.x = buff.x + curCardInfo.buffData.additionVal / 1000f;
                    }
                    else
                    {
                        buff.y = buff.y + curCardInfo.buffData.additionVal / 1000f;
                    }
                }
            }
            return buff;
        }

        /// <summary>
        /// 获取Buff文本
        /// </summary>
        public string GetBuffValueTex(int cardId)
        {
            TechCardInfo cardInfo = GetNetCardInfo(cardId);
            if (cardInfo == null)
            {
                return string.Empty;
            }
            // additionType 1 is shown as a percentage, so 500 becomes 0.5 and then "50%". Other
            // types show the plain value, so 2000 shows as "2".
            if (cardInfo.buffData.additionType == 1)
            {
                return (cardInfo.buffData.additionVal / 1000f * 100).ToString() + "%";
            }
            return (cardInfo.buffData.additionVal / 1000f).ToString();
        }

        /// <summary>
        /// 获取Buff文本
        /// </summary>
        public string GetBuffValueTex(BUFFConfig buffCfg)
        {
            // The value is the third '_'-separated field of Effect, parsed with the invariant
            // culture so '.' is always the decimal point.
            float value = float.Parse(buffCfg.Effect.Split('_')[2], System.Globalization.CultureInfo.InvariantCulture);
            // Every mode drops the sign with Mathf.Abs. For example, -0.25 gives "0" in mode 1
            // (truncated), "25%" in mode 100 and "25.0%" in mode 101.
            switch (buffCfg.DisplayMode)
            {
                //整数
                case 1:
                    return Mathf.Abs((int)value).ToString();
                //小数
                case 2:
                    return Mathf.Abs(value).ToString("0.0");
                //整数百分比
                case 100:
                    return Mathf.Abs((int)(value * 100)).ToString() + "%";
                //小数百分比
                case 101:
                    return Mathf.Abs(value * 100).ToString("0.0") + "%";
                // Any other DisplayMode gives an empty string.
                default:
                    return "";
            }
        }

        /// <summary>
        /// 获取下一级提升文字
        /// </summary>
        public string GetLevelAddInfo(int cardInfoId, int nextLevel)
        {
            //获取Buff文本
            CardConfig cardCfg = Singleton<ConfigManager>.Instance.Get<CardConfig>(cardInfoId);

            // A nextLevel at or past the entry count is clamped to that count, which is then used
            // as the key.
            if (nextLevel >= cardCfg.cardUpgradeCfgDic.Count)
            {
                nextLevel = cardCfg.cardUpgradeCfgDic.Count;
            }

            CardUpgradeConfig cardUpgradeCfg = cardCfg.cardUpgradeCfgDic[nextLevel];
            BUFFConfig buffCfg = Singleton<ConfigManager>.Instance.Get<BUFFConfig>(cardUpgradeCfg.BuffId);

            // The text is the fixed prefix, then the last character of the card's TypeDec, then
            // the buff value formatted by the BUFFConfig overload.
            return "下一级" + cardCfg.TypeDec.Substring(cardCfg.TypeDec.Length - 1, 1) + GetBuffValueTex(buffCfg);
        }

        public int CountBuffValue(int oldValue, Vector2 buff)
        {
            // The ratio is applied first and then the flat part, each floored: 100 with (5.5, 0.2)
            // gives 120 + 5 = 125.
            return Mathf.FloorToInt(oldValue * (1 + buff.y)) + Mathf.FloorToInt(buff.x);
        }

        /// <summary>
        /// 获取解锁卡牌数量
        /// </summary>
        public int GetCardCount()
        {
            // Counts held cards with a positive id; entries with id 0 or less are left out.
            List<TechCardInfo> cardList = new List<TechCardInfo>();
            for (int i = 0; i < netCardInfoList.Count; i++)
            {
                if (netCardInfoList[i].cardId > 0)
                {
                    cardList.Add(netCardInfoList[i]);
                }
            }
            return cardList.Count;
        }

        /// <summary>
        /// 获取所有解锁卡牌
        /// </summary>
        public List<TechCardInfo> GetCardList()
        {
            return netCardInfoList.FindAll(x => x.cardId > 0);
        }

        /// <summary>
        /// 获取解锁卡牌
        /// </summary>
        public List<TechCardInfo> GetCardList(int type)
        {
            // Filters by the Type field of each card's CardConfig, looked up by its id.
            return netCardInfoList.FindAll(x => x.cardId > 0 && Singleton<ConfigManager>.Instance.Get<CardConfig>(x.cardId).Type.Equals(type));
        }
        public float ServiceTimeBuffVal(float val, BuffTarget target, BuffEffectType type, int childId = -1)
        {
            Vector2 buff = GetBuffValue(target, type, childId);
            // Same formula as CountBuffValue, but in float and without flooring: 10 with (2, 0.5)
            // gives 17.
            return (buff.y + 1) * val + buff.x;
        }
        #endregion
    }
}
