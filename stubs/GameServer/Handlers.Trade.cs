// Stands in for the game's server: trading points and their staff.
using System;
using System.Collections.Generic;
using ProtoVO;
using Tiny.Config;

namespace GameServer
{
    internal sealed partial class Handlers
    {
        private void RegisterTrade()
        {
            On<C2STradePoints>(Game.TRADE_POINTS_INFO_LIST, OnTradePoints);
            On<C2SConvenePersonnel>(Game.TRADE_CONVENE_PERSONNEL, OnConvenePersonnel);
            On<C2SAssignPersonnel>(Game.TRADE_ASSIGN_PERSONNEL, OnAssignPersonnel);
            On<C2SCompletionReward>(Game.TRADE_COMPLETION_REWARD, OnCompletionReward);
            On<C2SProgressSpeedUp>(Game.TRADE_PROGRESS_SPEEDUP, OnProgressSpeedUp);
        }

        /// <summary>
        /// Staff with UnlockDefault 1 start at level 1; every trading point starts idle.
        /// </summary>
        private void InitTrade(Player p)
        {
            foreach (TradingPersonnelConfig cfg in m_tables.Rows<TradingPersonnelConfig>())
            {
                if (cfg.UnlockDefault == 1)
                {
                    p.TradePersonnels[cfg.TypeId] = new TradePersonnel { personnelId = cfg.TypeId, level = 1 };
                }
            }
            foreach (TradingPointConfig cfg in m_tables.Rows<TradingPointConfig>())
            {
                p.TradePoints[cfg.TypeId] = new TradePoint { tradePointId = cfg.TypeId };
            }
        }

        private PersonnelLevelConfig PersonLevel(int personnelId, int level)
        {
            foreach (PersonnelLevelConfig row in m_tables.Rows<PersonnelLevelConfig>())
            {
                if (row.ID == personnelId && row.Level == level)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// Seconds a point's negotiation takes with n staff: NegotiateTime minutes less Accelerate[n-1] percent.
        /// </summary>
        private static int TradeSeconds(TradingPointConfig cfg, int staff)
        {
            int seconds = cfg.NegotiateTime * 60;
            if (staff > 0 && cfg.Accelerate != null && cfg.Accelerate.Count >= staff)
            {
                seconds = (int)((100 - cfg.Accelerate[staff - 1]) / 100.0f * seconds);
            }
            return Math.Max(1, seconds);
        }

        /// <summary>
        /// Brings a staffed point up to now: progress runs 0-100 over TradeSeconds; while it runs each
        /// whole minute adds every person's Output × Efficiency / 100 / 60 (with the card buffs on
        /// the point's resource) to currentOutput. startTime moves on by the whole minutes used, and
        /// TradeProgress keeps the progress there; the point shows the progress as of now, from which
        /// the client runs its bar and counts the minutes it shows.
        /// </summary>
        private void Advance(Player p, TradePoint tp, int now)
        {
            TradingPointConfig cfg = m_tables.Get<TradingPointConfig>(tp.tradePointId);
            if (cfg == null || tp.personnels.Count == 0 || tp.startTime <= 0 || tp.progress >= 100)
            {
                return;
            }
            int total = TradeSeconds(cfg, tp.personnels.Count);
            int left = total * (100 - p.TradeProgress.GetValueOrDefault(tp.tradePointId, tp.progress)) / 100;
            int elapsed = now - tp.startTime;
            bool done = elapsed >= left;
            int used = done ? left : elapsed / 60 * 60;
            int perMinute = 0;
            foreach (int id in tp.personnels)
            {
                TradePersonnel person;
                PersonnelLevelConfig lc = p.TradePersonnels.TryGetValue(id, out person) ? PersonLevel(id, person.level) : null;
                if (lc != null)
                {
                    perMinute += lc.Output * lc.Efficiency / 100 / 60;
                }
            }
            perMinute = WithBuff(p, perMinute, BuffTargetBusinessExplore, BuffItemCountAddition, cfg.Resource);
            tp.currentOutput += used / 60 * perMinute;
            p.TradeProgress[tp.tradePointId] = done ? 100 : (int)(((long)(total - left + used)) * 100 / total);
            int progress = done ? 100 : (int)(((long)(total - left + elapsed)) * 100 / total);
            tp.progress = Math.Min(100, Math.Max(tp.progress, progress));
            tp.startTime += used;
        }

        private void AdvanceAll(Player p)
        {
            int now = Now;
            foreach (TradePoint tp in p.TradePoints.Values)
            {
                Advance(p, tp, now);
            }
        }

        private void OnTradePoints(Request req, C2STradePoints msg)
        {
            Player p = req.Player;
            AdvanceAll(p);
            S2CTradePersonnels staff = new S2CTradePersonnels();
            staff.tradePersonnels.AddRange(p.TradePersonnels.Values);
            req.Push(Game.TRADE_PERSONNEL_LIST, staff);
            S2CTradePoints reply = new S2CTradePoints();
            reply.tradePoints.AddRange(p.TradePoints.Values);
            req.Reply(Game.TRADE_POINTS_INFO_LIST, reply);
        }

        /// <summary>
        /// operation 0 recruits (UnlockLevel, Cost "id_n", "-1" free); 1 levels up with the level
        /// row's Cost ("-1" at the top level, which has no next row).
        /// </summary>
        private void OnConvenePersonnel(Request req, C2SConvenePersonnel msg)
        {
            Player p = req.Player;
            TradePersonnel person;
            bool owned = p.TradePersonnels.TryGetValue(msg.personnelId, out person);
            if (msg.operation == 0)
            {
                TradingPersonnelConfig cfg = m_tables.Get<TradingPersonnelConfig>(msg.personnelId);
                if (owned || cfg == null || p.Level < cfg.UnlockLevel || PersonLevel(msg.personnelId, 1) == null ||
                    (cfg.Cost != "-1" && !Pay(p, cfg.Cost)))
                {
                    //a person the client does not have: nothing to show
                    Console.WriteLine("[GameServer] recruit refused " + msg.personnelId);
                    return;
                }
                person = new TradePersonnel { personnelId = msg.personnelId, level = 1 };
                p.TradePersonnels[msg.personnelId] = person;
                req.Reply(Game.TRADE_CONVENE_PERSONNEL, new S2CConvenePersonnel { tradePersonnels = person });
                return;
            }
            PersonnelLevelConfig row = owned ? PersonLevel(person.personnelId, person.level) : null;
            if (row == null || row.Cost == "-1" || PersonLevel(person.personnelId, person.level + 1) == null || !Pay(p, row.Cost))
            {
                if (owned)
                {
                    req.Reply(Game.TRADE_CONVENE_PERSONNEL, new S2CConvenePersonnel { tradePersonnels = person }, -1);
                }
                return;
            }
            AdvanceAll(p);
            person.level++;
            req.Reply(Game.TRADE_CONVENE_PERSONNEL, new S2CConvenePersonnel { tradePersonnels = person });
        }

        private int PointOf(Player p, int personnelId)
        {
            foreach (TradePoint tp in p.TradePoints.Values)
            {
                if (tp.personnels.Contains(personnelId))
                {
                    return tp.tradePointId;
                }
            }
            return 0;
        }

        /// <summary>
        /// addOrRemove 1 sends a person (at most 4, level ≥ NegotiateLevel, not elsewhere, not at
        /// 100%); the first person starts the point (startOff). 0 calls one back.
        /// </summary>
        private void OnAssignPersonnel(Request req, C2SAssignPersonnel msg)
        {
            Player p = req.Player;
            TradePoint tp;
            TradePersonnel person;
            TradingPointConfig cfg = m_tables.Get<TradingPointConfig>(msg.tradePointId);
            S2CAssignPersonnel reply = new S2CAssignPersonnel();
            if (cfg == null || !p.TradePoints.TryGetValue(msg.tradePointId, out tp) || !p.TradePersonnels.TryGetValue(msg.personnelId, out person))
            {
                return;
            }
            int now = Now;
            Advance(p, tp, now);
            bool ok;
            if (msg.addOrRemove == 1)
            {
                ok = PointOf(p, msg.personnelId) == 0 && tp.personnels.Count < 4 && person.level >= cfg.NegotiateLevel && tp.progress < 100;
                if (ok)
                {
                    reply.startOff = tp.personnels.Count == 0;
                    tp.personnels.Add(msg.personnelId);
                    if (reply.startOff)
                    {
                        tp.startTime = now;
                    }
                }
            }
            else
            {
                ok = tp.personnels.Remove(msg.personnelId);
                if (ok && tp.personnels.Count == 0)
                {
                    //the last person called back stops the talk: what it earned is paid out
                    PayTrade(req, p, tp, cfg, true);
                    tp.startTime = 0;
                }
            }
            reply.tradePoint = tp;
            req.Reply(Game.TRADE_ASSIGN_PERSONNEL, reply, (sbyte)(ok ? 0 : -1));
        }

        /// <summary>
        /// Claims what the point has earned. While it runs (progress below 100) only its currentOutput
        /// of Resource is taken and the talk goes on; at 100 the talk stops (the client asks through
        /// its stop-talk box): the NegotiateReward items too, the staff come back, the point starts over.
        /// </summary>
        private void OnCompletionReward(Request req, C2SCompletionReward msg)
        {
            Player p = req.Player;
            TradePoint tp;
            TradingPointConfig cfg = m_tables.Get<TradingPointConfig>(msg.tradePointId);
            if (cfg == null || !p.TradePoints.TryGetValue(msg.tradePointId, out tp))
            {
                return;
            }
            Advance(p, tp, Now);
            bool stop = tp.progress >= 100;
            ShowItemInfo rewardInfo = PayTrade(req, p, tp, cfg, stop);
            if (stop)
            {
                tp.personnels.Clear();
                tp.startTime = 0;
            }
            req.Reply(Game.TRADE_COMPLETION_REWARD, new S2CompletionReward { tradePoint = tp, rewardInfo = rewardInfo });
        }

        /// <summary>
        /// Gives the point's currentOutput of Resource and, when the talk stops, the NegotiateReward
        /// items ("progress_itemId") reached (progress then starts over), shown through PLAYER_SHOW_ITEMS
        /// with equal ids merged.
        /// </summary>
        private ShowItemInfo PayTrade(Request req, Player p, TradePoint tp, TradingPointConfig cfg, bool stop)
        {
            ShowItemInfo rewardInfo = new ShowItemInfo { itemConfigId = cfg.Resource, count = tp.currentOutput };
            if (stop)
            {
                foreach (string entry in cfg.NegotiateReward ?? new List<string>())
                {
                    List<int> a = Tables.Ints(entry);
                    if (a.Count >= 2 && a[0] <= tp.progress)
                    {
                        Give(p, a[1], 1);
                        rewardInfo.showItems.Add(new ShowItemInfo { itemConfigId = a[1], count = 1 });
                    }
                }
                tp.progress = 0;
                p.TradeProgress.Remove(tp.tradePointId);
            }
            if (tp.currentOutput > 0)
            {
                Give(p, cfg.Resource, tp.currentOutput);
                rewardInfo.showItems.Add(new ShowItemInfo { itemConfigId = cfg.Resource, count = tp.currentOutput });
            }
            if (rewardInfo.showItems.Count > 0)
            {
                //equal ids as one entry: the reward popup keys its items by id
                List<ShowItemInfo> merged = Merged(rewardInfo.showItems);
                rewardInfo.showItems.Clear();
                rewardInfo.showItems.AddRange(merged);
                S2CShowItems show = new S2CShowItems();
                show.showItems.AddRange(merged);
                req.Push(Game.PLAYER_SHOW_ITEMS, show);
            }
            tp.currentOutput = 0;
            return rewardInfo;
        }

        /// <summary>
        /// A watched speed-up ad adds the point's ADOutput ("itemId_count", what the client's ad box
        /// shows) to a running talk: to its currentOutput when it is the point's Resource, else given.
        /// </summary>
        private void OnProgressSpeedUp(Request req, C2SProgressSpeedUp msg)
        {
            Player p = req.Player;
            TradePoint tp;
            TradingPointConfig cfg = m_tables.Get<TradingPointConfig>(msg.tradePointId);
            if (cfg == null || !p.TradePoints.TryGetValue(msg.tradePointId, out tp))
            {
                return;
            }
            Advance(p, tp, Now);
            bool ok = tp.personnels.Count > 0 && tp.startTime > 0 && tp.progress < 100 && WatchedAd(p, msg.adTypeId);
            if (ok)
            {
                foreach (int[] output in Tables.Pairs(cfg.ADOutput, ','))
                {
                    if (output[0] == cfg.Resource)
                    {
                        tp.currentOutput += output[1];
                    }
                    else
                    {
                        Give(p, output[0], output[1]);
                    }
                }
            }
            req.Reply(Game.TRADE_PROGRESS_SPEEDUP, new S2CProgressSpeedUp { tradePoint = tp }, (sbyte)(ok ? 0 : -1));
        }
    }
}
