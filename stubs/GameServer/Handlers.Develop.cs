// Stands in for the game's server: develop points and stages, tech cards and hang-up rewards, chests.
using System;
using System.Collections.Generic;
using ProtoVO;
using Tiny.Config;

namespace GameServer
{
    internal sealed partial class Handlers
    {
        private void RegisterDevelop()
        {
            On<C2SDevelopList>(Game.DEVELOP_LIST, OnDevelopList);
            On<C2SActiveDevelop>(Game.DEVELOP_ACTIVE, OnActiveDevelop);
            On<C2SActiveStage>(Game.DEVELOP_STAGE_ACTIVE, OnActiveStage);
        }

        private void RegisterTech()
        {
            On<C2STechCardLevelUp>(Game.TECH_CARD_LEVEL_UP, OnCardLevelUp);
            On<C2STechCardHangUpTime>(Game.TECH_CARDS_HANGUP_TIME, OnHangUpTime);
            On<C2STechHangUpReward>(Game.TECH_CARDS_HANGUP_REWARD, OnHangUpReward);
        }

        private void RegisterChests()
        {
            On<C2SUnlockBoxList>(Game.BOX_UNLOCK_LIST, OnUnlockBoxList);
            On<C2SBagBoxList>(Game.BOX_BAG_LIST, OnBagBoxList);
            On<C2SBoxUnlockAdd>(Game.BOX_UNLOCK_ADD_ACTION, OnBoxUnlockAdd);
            On<C2SBoxUnlockSpeedUp>(Game.BOX_UNLOCK_SPEED_UP_ACTION, OnBoxSpeedUp);
            On<C2SBoxADGet>(Game.BOX_AD_GET_ACTION, OnBoxAdGet);
            On<C2SBoxOpen>(Game.BOX_OPEN_ACTION, OnBoxOpen);
        }

        #region develop

        /// <summary>
        /// Every DevelopPointConfig node starts locked (1); stages with IFUnlock 1 (else the first
        /// by Order) start active, and their root nodes (no FPointList) with them: the tree opens
        /// focused on the highest active node, so one is active from the start.
        /// </summary>
        private void InitDevelop(Player p)
        {
            foreach (DevelopPointConfig point in m_tables.Rows<DevelopPointConfig>())
            {
                p.Develops[point.TypeId] = new DevelopData { id = point.TypeId, state = 1 };
            }
            DevelopStageConfig first = null;
            foreach (DevelopStageConfig stage in m_tables.Rows<DevelopStageConfig>())
            {
                if (stage.IFUnlock == 1)
                {
                    p.DevelopStages.Add(stage.TypeId);
                }
                if (first == null || stage.Order < first.Order)
                {
                    first = stage;
                }
            }
            if (p.DevelopStages.Count == 0 && first != null)
            {
                p.DevelopStages.Add(first.TypeId);
            }
            foreach (DevelopPointConfig point in m_tables.Rows<DevelopPointConfig>())
            {
                if ((point.FPointList == null || point.FPointList.Count == 0) && p.DevelopStages.Contains(point.StageID))
                {
                    p.Develops[point.TypeId].state = 4;
                }
            }
            RefreshDevelop(p);
        }

        /// <summary>
        /// Node states: 1 locked, 2 its tasks running, 3 ready to activate, 4 active. A locked node
        /// of an active stage opens once all its FPointList parents are active; its UnlockTask
        /// tasks join the quest list, and when all are finished it is ready.
        /// </summary>
        private void RefreshDevelop(Player p)
        {
            bool changed = true;
            while (changed)
            {
                changed = false;
                foreach (DevelopPointConfig point in m_tables.Rows<DevelopPointConfig>())
                {
                    DevelopData d = p.Develops[point.TypeId];
                    if (d.state == 1 && p.DevelopStages.Contains(point.StageID) && ParentsActive(p, point.FPointList))
                    {
                        d.state = 2;
                        changed = true;
                        foreach (int taskId in point.UnlockTask ?? new List<int>())
                        {
                            AddQuest(p, taskId);
                        }
                    }
                    if (d.state == 2)
                    {
                        bool done = true;
                        foreach (int taskId in point.UnlockTask ?? new List<int>())
                        {
                            done &= d.finishTaskId.Contains(taskId);
                        }
                        if (done)
                        {
                            d.state = 3;
                            changed = true;
                        }
                    }
                }
            }
        }

        private static bool ParentsActive(Player p, List<int> parents)
        {
            if (parents == null)
            {
                return true;
            }
            foreach (int id in parents)
            {
                DevelopData d;
                if (!p.Develops.TryGetValue(id, out d) || d.state != 4)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A develop task done: noted on the nodes that list it.
        /// </summary>
        private void DevelopTaskDone(Player p, int taskConfigId)
        {
            foreach (DevelopPointConfig point in m_tables.Rows<DevelopPointConfig>())
            {
                DevelopData d = p.Develops[point.TypeId];
                if (point.UnlockTask != null && point.UnlockTask.Contains(taskConfigId) && !d.finishTaskId.Contains(taskConfigId))
                {
                    d.finishTaskId.Add(taskConfigId);
                    p.DevelopChanged = true;
                }
            }
            RefreshDevelop(p);
        }

        private S2CDevelopList DevelopList(Player p)
        {
            S2CDevelopList list = new S2CDevelopList();
            list.developDataList.AddRange(p.Develops.Values);
            list.developStageList.AddRange(p.DevelopStages);
            return list;
        }

        private void OnDevelopList(Request req, C2SDevelopList msg)
        {
            req.Reply(Game.DEVELOP_LIST, DevelopList(req.Player));
        }

        /// <summary>
        /// Activates a ready node (3) and gives its UnlockReward.
        /// </summary>
        private void OnActiveDevelop(Request req, C2SActiveDevelop msg)
        {
            Player p = req.Player;
            S2CActiveDevelop reply = new S2CActiveDevelop { id = msg.id };
            DevelopData d;
            DevelopPointConfig point = m_tables.Get<DevelopPointConfig>(msg.id);
            if (point == null || !p.Develops.TryGetValue(msg.id, out d) || d.state != 3)
            {
                reply.resultData = Fail(1);
                reply.developDataList.AddRange(p.Develops.Values);
                req.Reply(Game.DEVELOP_ACTIVE, reply);
                return;
            }
            d.state = 4;
            reply.showItems.AddRange(ToShowItems(Tables.Pairs(point.UnlockReward, ',')));
            Give(p, reply.showItems);
            RefreshDevelop(p);
            UpdatePavilions(p);
            UpdateActivities(p);
            p.DevelopChanged = false;
            reply.resultData = Ok();
            reply.developDataList.AddRange(p.Develops.Values);
            req.Reply(Game.DEVELOP_ACTIVE, reply);
        }

        /// <summary>
        /// Activates a stage once every node of its FPointList is active, and gives its UnlockReward.
        /// </summary>
        private void OnActiveStage(Request req, C2SActiveStage msg)
        {
            Player p = req.Player;
            S2CActiveStage reply = new S2CActiveStage { id = msg.id };
            DevelopStageConfig stage = m_tables.Get<DevelopStageConfig>(msg.id);
            if (stage == null || p.DevelopStages.Contains(msg.id) || !ParentsActive(p, stage.FPointList))
            {
                reply.resultData = Fail(1);
                reply.developDataList.AddRange(p.Develops.Values);
                req.Reply(Game.DEVELOP_STAGE_ACTIVE, reply);
                return;
            }
            p.DevelopStages.Add(msg.id);
            reply.showItems.AddRange(ToShowItems(Tables.Pairs(stage.UnlockReward, ',')));
            Give(p, reply.showItems);
            RefreshDevelop(p);
            UpdateActivities(p);
            p.DevelopChanged = false;
            reply.resultData = Ok();
            reply.developDataList.AddRange(p.Develops.Values);
            req.Reply(Game.DEVELOP_STAGE_ACTIVE, reply);
        }

        #endregion

        #region tech cards

        private CardConfig FindCardByItem(int itemId)
        {
            foreach (CardConfig card in m_tables.Rows<CardConfig>())
            {
                if (card.ItemId == itemId)
                {
                    return card;
                }
            }
            return null;
        }

        private CardUpgradeConfig CardLevelRow(int cardId, int level)
        {
            foreach (CardUpgradeConfig row in m_tables.Rows<CardUpgradeConfig>())
            {
                if (row.CardId == cardId && row.Level == level)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// The card's buff at its level, from BUFFConfig.Effect "objectId_effectType_value[_subId...]":
        /// display modes 100/101 are fractions (additionType 1), others fixed values (0);
        /// additionVal is value × 1000; no sub ids means all (-1).
        /// </summary>
        private BuffData CardBuff(int cardId, int level)
        {
            BuffData buff = new BuffData();
            CardUpgradeConfig row = CardLevelRow(cardId, level);
            BUFFConfig cfg = row != null ? m_tables.Get<BUFFConfig>(row.BuffId) : null;
            if (cfg == null || string.IsNullOrEmpty(cfg.Effect))
            {
                buff.subObjectId.Add(-1);
                return buff;
            }
            string[] a = cfg.Effect.Split('_');
            buff.buffId = cfg.TypeId;
            buff.objectId = a.Length > 0 ? int.Parse(a[0]) : 0;
            buff.effectType = a.Length > 1 ? int.Parse(a[1]) : 0;
            buff.additionVal = a.Length > 2 ? (int)Math.Round(double.Parse(a[2], System.Globalization.CultureInfo.InvariantCulture) * 1000) : 0;
            buff.additionType = cfg.DisplayMode >= 100 ? 1 : 0;
            for (int i = 3; i < a.Length; i++)
            {
                buff.subObjectId.Add(int.Parse(a[i]));
            }
            if (buff.subObjectId.Count == 0)
            {
                buff.subObjectId.Add(-1);
            }
            return buff;
        }

        /// <summary>
        /// Card pieces: the first unlocks the card at level 1, the rest count toward its upgrade.
        /// </summary>
        private void AddCardPieces(Player p, CardConfig card, int count)
        {
            TechCardInfo info;
            if (!p.Cards.TryGetValue(card.TypeId, out info))
            {
                info = new TechCardInfo { cardId = card.TypeId, level = 1, currentNums = 0 };
                info.buffData = CardBuff(card.TypeId, 1);
                p.Cards[card.TypeId] = info;
                count--;
            }
            info.currentNums += count;
            p.ChangedCards.Add(card.TypeId);
        }

        /// <summary>
        /// Upgrades a card with the pieces (Nums) and Cost of its level row; needs a next level.
        /// </summary>
        private void OnCardLevelUp(Request req, C2STechCardLevelUp msg)
        {
            Player p = req.Player;
            TechCardInfo info;
            S2CTechCardLevelUp reply = new S2CTechCardLevelUp();
            CardUpgradeConfig row = null;
            bool ok = p.Cards.TryGetValue(msg.cardId, out info);
            if (ok)
            {
                row = CardLevelRow(info.cardId, info.level);
                ok = row != null && CardLevelRow(info.cardId, info.level + 1) != null && info.currentNums >= row.Nums;
            }
            if (ok && row.Cost != "-1")
            {
                ok = Pay(p, row.Cost);
            }
            if (!ok)
            {
                reply.resultData = Fail(1);
                req.Reply(Game.TECH_CARD_LEVEL_UP, reply, -1);
                return;
            }
            info.currentNums -= row.Nums;
            info.level++;
            info.buffData = CardBuff(info.cardId, info.level);
            p.ChangedCards.Add(info.cardId);
            reply.resultData = Ok();
            req.Reply(Game.TECH_CARD_LEVEL_UP, reply);
        }

        private void OnHangUpTime(Request req, C2STechCardHangUpTime msg)
        {
            req.Reply(Game.TECH_CARDS_HANGUP_TIME, new S2CTechCardHangUpTime { hangupStartTime = req.Player.HangupStartTime });
        }

        /// <summary>
        /// The cards' hang-up income: whole minutes since hangupStartTime (at most InitConfig 15
        /// minutes) × ((Σ card levels × CardHangupConfig.RewardPer) + InitConfig 17), with the
        /// card buffs on CARD_HANGUP; a known ad multiplies it by the ad's Reward. Needs 65 s.
        /// </summary>
        private void OnHangUpReward(Request req, C2STechHangUpReward msg)
        {
            Player p = req.Player;
            int now = Now;
            int diff = now - p.HangupStartTime;
            S2CTechHangUpReward reply = new S2CTechHangUpReward();
            int totalLevel = 0;
            foreach (TechCardInfo card in p.Cards.Values)
            {
                totalLevel += card.level;
            }
            if (diff < 65 || totalLevel <= 0)
            {
                reply.hangupStartTime = p.HangupStartTime;
                req.Reply(Game.TECH_CARDS_HANGUP_REWARD, reply, -1);
                return;
            }
            diff = Math.Min(diff, InitById(15) * 60);
            CardHangupConfig per = m_tables.Rows<CardHangupConfig>().Find(x => totalLevel >= x.MinLevel && totalLevel <= x.MaxLevel);
            int perMinute = WithBuff(p, totalLevel * (per != null ? per.RewardPer : 0) + InitById(17), BuffTargetCardHangup, BuffCoinAddition, -1);
            int coins = diff / 60 * perMinute;
            if (msg.adTypeId > 0 && WatchedAd(p, msg.adTypeId))
            {
                coins *= Math.Max(1, AdRewardInt(msg.adTypeId, 1));
            }
            Give(p, Ids.Coin, coins);
            p.HangupStartTime = now;
            reply.hangupStartTime = now;
            reply.rewardInfo = new ShowItemInfo { itemConfigId = Ids.Coin, count = coins };
            reply.rewardInfo.showItems.Add(new ShowItemInfo { itemConfigId = Ids.Coin, count = coins });
            req.Reply(Game.TECH_CARDS_HANGUP_REWARD, reply);
        }

        #endregion

        #region chests

        private void AddBagBox(Player p, int boxTypeId)
        {
            int boxId = p.NextBoxId++;
            p.BagBoxes[boxId] = boxTypeId;
            S2CBagBoxList added = new S2CBagBoxList { type = 1 };
            added.boxList.Add(new BagBoxData { boxId = boxId, boxTypeId = boxTypeId });
            p.PendingPushes.Add(r => r.Push(Game.BOX_BAG_LIST, added));
        }

        private void OnBagBoxList(Request req, C2SBagBoxList msg)
        {
            S2CBagBoxList reply = new S2CBagBoxList { type = 0 };
            foreach (KeyValuePair<int, int> pair in req.Player.BagBoxes)
            {
                reply.boxList.Add(new BagBoxData { boxId = pair.Key, boxTypeId = pair.Value });
            }
            req.Reply(Game.BOX_BAG_LIST, reply);
        }

        /// <summary>
        /// The three unlock columns; unlockTime is the seconds left (0 = ready to open).
        /// </summary>
        private void OnUnlockBoxList(Request req, C2SUnlockBoxList msg)
        {
            S2CUnlockBoxList reply = new S2CUnlockBoxList();
            int now = Now;
            foreach (KeyValuePair<int, Player.UnlockingBox> pair in req.Player.UnlockBoxes)
            {
                reply.boxList.Add(new UnlockBoxData
                {
                    boxId = pair.Value.BoxId,
                    boxTypeId = pair.Value.BoxTypeId,
                    boxColumn = pair.Key,
                    unlockTime = Math.Max(0, pair.Value.EndTime - now)
                });
            }
            req.Reply(Game.BOX_UNLOCK_LIST, reply);
        }

        /// <summary>
        /// Moves a bag box into a free column (1-3) and starts its CDTIme (less the Chest CD card
        /// buffs). With a box already in a column it needs a watched ad.
        /// </summary>
        private void OnBoxUnlockAdd(Request req, C2SBoxUnlockAdd msg)
        {
            Player p = req.Player;
            int boxTypeId;
            S2CBoxUnlockAdd reply = new S2CBoxUnlockAdd();
            bool ok = p.BagBoxes.TryGetValue(msg.boxId, out boxTypeId) && msg.column >= 1 && msg.column <= 3 &&
                      !p.UnlockBoxes.ContainsKey(msg.column);
            if (ok && p.UnlockBoxes.Count > 0)
            {
                ok = WatchedAd(p, msg.adTypeId);
            }
            BoxConfig box = ok ? m_tables.Get<BoxConfig>(boxTypeId) : null;
            if (box == null)
            {
                reply.resultData = Fail(1);
                req.Reply(Game.BOX_UNLOCK_ADD_ACTION, reply, -1);
                return;
            }
            float x, y;
            Buff(p, BuffTargetChest, BuffCdAddition, -1, out x, out y);
            int seconds = Math.Max(0, (int)(box.CDTIme * (1 - y) - x));
            p.BagBoxes.Remove(msg.boxId);
            p.UnlockBoxes[msg.column] = new Player.UnlockingBox { BoxId = msg.boxId, BoxTypeId = boxTypeId, EndTime = Now + seconds };
            S2CBagBoxList removed = new S2CBagBoxList { type = 2 };
            removed.boxList.Add(new BagBoxData { boxId = msg.boxId, boxTypeId = boxTypeId });
            req.Push(Game.BOX_BAG_LIST, removed);
            reply.resultData = Ok();
            req.Reply(Game.BOX_UNLOCK_ADD_ACTION, reply);
        }

        private Player.UnlockingBox FindUnlocking(Player p, int boxId)
        {
            foreach (Player.UnlockingBox b in p.UnlockBoxes.Values)
            {
                if (b.BoxId == boxId)
                {
                    return b;
                }
            }
            return null;
        }

        /// <summary>
        /// A watched speed-up ad takes the ad's Reward seconds off the box's time.
        /// </summary>
        private void OnBoxSpeedUp(Request req, C2SBoxUnlockSpeedUp msg)
        {
            Player p = req.Player;
            Player.UnlockingBox box = FindUnlocking(p, msg.boxId);
            S2CBoxUnlockSpeedUp reply = new S2CBoxUnlockSpeedUp();
            if (box == null || !WatchedAd(p, msg.adTypeId))
            {
                reply.resultData = Fail(1);
                req.Reply(Game.BOX_UNLOCK_SPEED_UP_ACTION, reply, -1);
                return;
            }
            box.EndTime -= AdRewardInt(msg.adTypeId, 0);
            reply.resultData = Ok();
            req.Reply(Game.BOX_UNLOCK_SPEED_UP_ACTION, reply);
        }

        /// <summary>
        /// A watched chest ad gives the box its Reward names (or the first box type).
        /// </summary>
        private void OnBoxAdGet(Request req, C2SBoxADGet msg)
        {
            Player p = req.Player;
            S2CBoxADGet reply = new S2CBoxADGet();
            int boxTypeId = AdRewardInt(msg.adTypeId, 0);
            if (m_tables.Get<BoxConfig>(boxTypeId) == null && m_tables.Rows<BoxConfig>().Count > 0)
            {
                boxTypeId = m_tables.Rows<BoxConfig>()[0].TypeId;
            }
            if (m_tables.Get<BoxConfig>(boxTypeId) == null || !WatchedAd(p, msg.adTypeId))
            {
                reply.resultData = Fail(1);
                req.Reply(Game.BOX_AD_GET_ACTION, reply, -1);
                return;
            }
            AddBagBox(p, boxTypeId);
            reply.resultData = Ok();
            req.Reply(Game.BOX_AD_GET_ACTION, reply);
        }

        /// <summary>
        /// Opens a box whose time is up: gives its rewardList and pushes BOX_SHOW_ITEM after the changes (the new cards).
        /// </summary>
        private void OnBoxOpen(Request req, C2SBoxOpen msg)
        {
            Player p = req.Player;
            S2CBoxOpen reply = new S2CBoxOpen();
            int column = 0;
            foreach (KeyValuePair<int, Player.UnlockingBox> pair in p.UnlockBoxes)
            {
                if (pair.Value.BoxId == msg.boxId)
                {
                    column = pair.Key;
                }
            }
            Player.UnlockingBox box = column != 0 ? p.UnlockBoxes[column] : null;
            BoxConfig cfg = box != null ? m_tables.Get<BoxConfig>(box.BoxTypeId) : null;
            if (cfg == null || box.EndTime > Now)
            {
                reply.resultData = Fail(1);
                req.Reply(Game.BOX_OPEN_ACTION, reply, -1);
                return;
            }
            p.UnlockBoxes.Remove(column);
            S2CBoxShowItems show = new S2CBoxShowItems { boxTypeId = box.BoxTypeId };
            show.showItems.AddRange(ToShowItems(BoxRewards(cfg)));
            Give(p, show.showItems);
            PushChanges(req);
            req.Push(Game.BOX_SHOW_ITEM, show);
            reply.resultData = Ok();
            req.Reply(Game.BOX_OPEN_ACTION, reply);
        }

        #endregion
    }
}
