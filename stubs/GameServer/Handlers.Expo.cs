// Stands in for the game's server: pavilions and the home expo's stalls and goods.
using System;
using System.Collections.Generic;
using ProtoVO;
using Tiny.Config;

namespace GameServer
{
    internal sealed partial class Handlers
    {
        private void RegisterExpo()
        {
            On<C2SPavilionList>(Game.PAVILION_LIST, OnPavilionList);
            On<C2SPavilionRewards>(Game.PAVILION_REWARDS, OnPavilionRewards);
            On<C2SPavilionTicketsCharge>(Game.PAVILION_TICKETS_CHARGE, OnPavilionCharge);
            On<C2SStallList>(Game.STALL_GOODS_LIST, OnStallList);
            On<C2SBuyGoods>(Game.STALL_BUY_GOODS, OnBuyGoods);
            On<C2SRecycleGoods>(Game.STALL_RECYCLE_GOODS, OnRecycleGoods);
            On<C2SAdAddStall>(Game.STALL_AD_GAIN, OnAdAddStall);
        }

        #region pavilions

        /// <summary>
        /// Pavilion states: 1 locked, 2 shown with its unlock condition, 3 entered (its LinkTask
        /// runs), 4 reward ready, 5 finished. Pavilions no other one leads to (NextChallengeId)
        /// start at 2.
        /// </summary>
        private void InitPavilions(Player p)
        {
            HashSet<int> led = new HashSet<int>();
            foreach (PavilionConfig cfg in m_tables.Rows<PavilionConfig>())
            {
                if (cfg.NextChallengeId != 0)
                {
                    led.Add(cfg.NextChallengeId);
                }
            }
            foreach (PavilionConfig cfg in m_tables.Rows<PavilionConfig>())
            {
                p.Pavilions[cfg.TypeId] = led.Contains(cfg.TypeId) ? 1 : 2;
            }
            UpdatePavilions(p);
            p.PavilionsChanged = false;
        }

        /// <summary>
        /// 2 → 3 once the unlock condition holds (UnlockType 1: player level ≥ UnlockCond; the home
        /// pavilion: the pavilion UnlockCond finished, as the client names it; otherwise the develop
        /// point UnlockCond active, 0 = none); entering adds the LinkTask quest. Without a LinkTask
        /// the reward is ready at once, except for the home pavilion: it stays entered (3) until its
        /// building (BuildingBaseConfig Type 3) is built, which finishes it (see HomeBuilt).
        /// </summary>
        private void UpdatePavilions(Player p)
        {
            foreach (PavilionConfig cfg in m_tables.Rows<PavilionConfig>())
            {
                if (p.Pavilions[cfg.TypeId] != 2)
                {
                    continue;
                }
                bool open;
                if (cfg.UnlockType == 1)
                {
                    open = p.Level >= cfg.UnlockCond;
                }
                else if (cfg.ChallengeType == 2)
                {
                    int state;
                    open = p.Pavilions.TryGetValue(cfg.UnlockCond, out state) && state == 5;
                }
                else
                {
                    DevelopData d;
                    open = cfg.UnlockCond == 0 || (p.Develops.TryGetValue(cfg.UnlockCond, out d) && d.state == 4);
                }
                if (open)
                {
                    p.Pavilions[cfg.TypeId] = 3;
                    p.PavilionsChanged = true;
                    if (cfg.LinkTask != 0)
                    {
                        AddQuest(p, cfg.LinkTask);
                    }
                    else if (cfg.ChallengeType != 2)
                    {
                        p.Pavilions[cfg.TypeId] = 4;
                    }
                }
            }
        }

        /// <summary>
        /// A pavilion's LinkTask done: its reward is ready.
        /// </summary>
        private void PavilionTaskDone(Player p, int taskConfigId)
        {
            foreach (PavilionConfig cfg in m_tables.Rows<PavilionConfig>())
            {
                if (cfg.LinkTask == taskConfigId && p.Pavilions[cfg.TypeId] == 3)
                {
                    p.Pavilions[cfg.TypeId] = 4;
                    p.PavilionsChanged = true;
                }
            }
        }

        /// <summary>
        /// The home pavilion's building is built: the home is finished (5), as the client's
        /// exhibition shows it (its comfort and income).
        /// </summary>
        private void HomeBuilt(Player p)
        {
            foreach (PavilionConfig cfg in m_tables.Rows<PavilionConfig>())
            {
                if (cfg.ChallengeType == 2 && p.Pavilions[cfg.TypeId] == 3)
                {
                    p.Pavilions[cfg.TypeId] = 5;
                    p.PavilionsChanged = true;
                }
            }
        }

        private int HomePavilionState(Player p)
        {
            foreach (PavilionConfig cfg in m_tables.Rows<PavilionConfig>())
            {
                if (cfg.ChallengeType == 2)
                {
                    return p.Pavilions[cfg.TypeId];
                }
            }
            return 0;
        }

        private S2CPavilionList PavilionList(Player p)
        {
            S2CPavilionList list = new S2CPavilionList();
            foreach (KeyValuePair<int, int> pair in p.Pavilions)
            {
                list.pavilionList.Add(new PavilionData { id = pair.Key, state = pair.Value });
            }
            list.chargeTime = p.ChargeTime;
            return list;
        }

        private void OnPavilionList(Request req, C2SPavilionList msg)
        {
            req.Player.PavilionsChanged = false;
            req.Reply(Game.PAVILION_LIST, PavilionList(req.Player));
        }

        /// <summary>
        /// Claims a ready pavilion (4 → 5): gives OnceReward (shown through PLAYER_SHOW_ITEMS) and
        /// opens the NextChallengeId pavilion.
        /// </summary>
        private void OnPavilionRewards(Request req, C2SPavilionRewards msg)
        {
            Player p = req.Player;
            PavilionConfig cfg = m_tables.Get<PavilionConfig>(msg.id);
            S2CPavilionRewards reply = new S2CPavilionRewards { id = msg.id };
            int state;
            if (cfg == null || !p.Pavilions.TryGetValue(msg.id, out state) || state != 4)
            {
                reply.resultData = Fail(1);
            }
            else
            {
                p.Pavilions[msg.id] = 5;
                S2CShowItems show = new S2CShowItems();
                show.showItems.AddRange(Merged(ToShowItems(Tables.Pairs(cfg.OnceReward, ','))));
                Give(p, show.showItems);
                req.Push(Game.PLAYER_SHOW_ITEMS, show);
                if (cfg.NextChallengeId != 0 && p.Pavilions.ContainsKey(cfg.NextChallengeId) && p.Pavilions[cfg.NextChallengeId] == 1)
                {
                    p.Pavilions[cfg.NextChallengeId] = 2;
                }
                UpdatePavilions(p);
                reply.resultData = Ok();
            }
            p.PavilionsChanged = false;
            S2CPavilionList list = PavilionList(p);
            reply.pavilionList.AddRange(list.pavilionList);
            reply.chargeTime = p.ChargeTime;
            req.Reply(Game.PAVILION_REWARDS, reply);
        }

        /// <summary>
        /// Collects the finished pavilions' tickets: whole minutes since chargeTime (at most
        /// InitConfig 19 minutes, none under one) × (Σ IdleReward of finished pavilions + the home
        /// pavilion's comfort income when it is finished), with the DECORATION_HANGUP card buffs;
        /// a watched ad multiplies by its Reward.
        /// </summary>
        private void OnPavilionCharge(Request req, C2SPavilionTicketsCharge msg)
        {
            Player p = req.Player;
            int now = Now;
            long timer = Math.Min(now - p.ChargeTime, InitById(19) * 60L);
            if (timer <= 60)
            {
                timer = 0;
            }
            int perReward = 0;
            foreach (KeyValuePair<int, int> pair in p.Pavilions)
            {
                if (pair.Value == 5)
                {
                    perReward += m_tables.Get<PavilionConfig>(pair.Key).IdleReward;
                }
            }
            if (HomePavilionState(p) == 5)
            {
                int x = Math.Max(0, msg.comfortVal);
                List<PavilionHomeConfig> homes = m_tables.Rows<PavilionHomeConfig>();
                PavilionHomeConfig home = x < 100 ? (homes.Count > 0 ? homes[0] : null) : m_tables.Get<PavilionHomeConfig>(x / 100 * 100);
                if (home == null && homes.Count > 0)
                {
                    home = homes[homes.Count - 1];
                }
                if (home != null)
                {
                    perReward += (int)(x * home.IdleRewardCon1 / 10000f) + home.IdleRewardCon2;
                }
            }
            int coins = WithBuff(p, (int)(timer / 60) * perReward, BuffTargetDecorationHangup, BuffCoinAddition, -1);
            if (timer == 0)
            {
                coins = 0;
            }
            if (coins > 0 && msg.adTypeId > 0 && WatchedAd(p, msg.adTypeId))
            {
                coins *= Math.Max(1, AdRewardInt(msg.adTypeId, 1));
            }
            Give(p, Ids.Coin, coins);
            p.ChargeTime = now;
            req.Reply(Game.PAVILION_TICKETS_CHARGE, new S2CPavilionTicketsCharge { chargeTime = now });
        }

        #endregion

        #region stalls

        /// <summary>
        /// The day number for the goods, turning at InitConfig player_init_reset_time o'clock
        /// (the client's clock: unix time + 8 h).
        /// </summary>
        private int StallDay(int now)
        {
            int hour = InitInt("player_init_reset_time", 0);
            return (int)((now + 8 * 3600L - hour * 3600L) / 86400);
        }

        /// <summary>
        /// Three goods from FurnitureFairConfig for a StallConfig stall, all for sale (0).
        /// </summary>
        private OneStall NewStall(Player p, int stallId)
        {
            OneStall stall = new OneStall { stallId = stallId };
            List<FurnitureFairConfig> goods = m_tables.Rows<FurnitureFairConfig>();
            for (int i = 0; i < 3; i++)
            {
                int goodsId = goods.Count > 0 ? goods[p.Random.Next(goods.Count)].TypeId : 0;
                stall.grids.Add(new GoodsGrid { furnitureGoodsId = goodsId, state = 0 });
            }
            return stall;
        }

        /// <summary>
        /// New goods each day: the first stall, plus the ones gained by ads that day.
        /// </summary>
        private void RefreshStalls(Player p)
        {
            int day = StallDay(Now);
            if (p.StallDay == day)
            {
                return;
            }
            int count = Math.Max(1, p.Stalls.Count);
            p.StallDay = day;
            p.Stalls.Clear();
            p.RecycledGrids.Clear();
            List<StallConfig> stalls = m_tables.Rows<StallConfig>();
            for (int i = 0; i < count && i < stalls.Count; i++)
            {
                p.Stalls.Add(NewStall(p, stalls[i].TypeId));
            }
        }

        private void OnStallList(Request req, C2SStallList msg)
        {
            RefreshStalls(req.Player);
            S2CStallList reply = new S2CStallList();
            reply.stall.AddRange(req.Player.Stalls);
            req.Reply(Game.STALL_GOODS_LIST, reply);
        }

        /// <summary>
        /// Buys the goods in a grid for its sale price (Discount when above 0, else Price) less the
        /// bargained cut (discount / 1000 of it, 0 = none) in fair coins; a genuine piece
        /// (Identify 1) is gained as an item.
        /// </summary>
        private void OnBuyGoods(Request req, C2SBuyGoods msg)
        {
            Player p = req.Player;
            OneStall stall = p.Stalls.Find(x => x.stallId == msg.stallId);
            GoodsGrid grid = stall != null && msg.gridIndex >= 0 && msg.gridIndex < stall.grids.Count ? stall.grids[msg.gridIndex] : null;
            FurnitureFairConfig goods = grid != null && grid.furnitureGoodsId == msg.furnitureGoodsId ? m_tables.Get<FurnitureFairConfig>(msg.furnitureGoodsId) : null;
            S2CBuyGoods reply = new S2CBuyGoods { stallId = msg.stallId, gridIndex = msg.gridIndex };
            int basePrice = goods != null ? (goods.Discount > 0 ? goods.Discount : goods.Price) : 0;
            int price = basePrice - (int)((long)basePrice * Math.Max(0, msg.discount) / 1000);
            if (goods == null || grid.state != 0 || msg.discount < 0 || msg.discount > 1000 || !p.Take(Ids.FairCoin, price))
            {
                reply.state = grid != null ? grid.state : 0;
                req.Reply(Game.STALL_BUY_GOODS, reply, -1);
                return;
            }
            grid.state = 1;
            reply.state = 1;
            if (goods.Identify == 1)
            {
                reply.gainFurniture = new GeneralItem { itemConfigId = goods.TypeId, count = 1 };
            }
            req.Reply(Game.STALL_BUY_GOODS, reply);
        }

        /// <summary>
        /// Clears a bought grid. Selling a genuine piece pays ExpConfig(level).RewardPer × MoneyPrice
        /// + furniturefair_par coins (STALL card buffs), × the ad's Reward with a watched ad;
        /// throwing away a fake (recycleCoins 0) pays nothing. The coins are shown through PLAYER_SHOW_ITEMS.
        /// </summary>
        private void OnRecycleGoods(Request req, C2SRecycleGoods msg)
        {
            Player p = req.Player;
            OneStall stall = p.Stalls.Find(x => x.stallId == msg.stallId);
            GoodsGrid grid = stall != null && msg.gridIndex >= 0 && msg.gridIndex < stall.grids.Count ? stall.grids[msg.gridIndex] : null;
            FurnitureFairConfig goods = grid != null && grid.furnitureGoodsId == msg.furnitureGoodsId ? m_tables.Get<FurnitureFairConfig>(msg.furnitureGoodsId) : null;
            int key = msg.stallId * 10 + msg.gridIndex;
            if (goods == null || grid.state != 1 || p.RecycledGrids.Contains(key))
            {
                return;
            }
            p.RecycledGrids.Add(key);
            if (msg.recycleCoins > 0 && goods.Identify == 1)
            {
                ExpConfig exp = ExpRow(p.Level);
                int value = (exp != null ? exp.RewardPer : 1) * goods.MoneyPrice + InitInt("furniturefair_par", 0);
                int coins = WithBuff(p, value, BuffTargetStall, BuffCoinAddition, -1);
                if (msg.adType > 0 && WatchedAd(p, msg.adType))
                {
                    coins *= Math.Max(1, AdRewardInt(msg.adType, 1));
                }
                Give(p, Ids.Coin, coins);
                S2CShowItems show = new S2CShowItems();
                show.showItems.Add(new ShowItemInfo { itemConfigId = Ids.Coin, count = coins });
                req.Push(Game.PLAYER_SHOW_ITEMS, show);
            }
        }

        /// <summary>
        /// A watched ad opens the next StallConfig stall.
        /// </summary>
        private void OnAdAddStall(Request req, C2SAdAddStall msg)
        {
            Player p = req.Player;
            RefreshStalls(p);
            S2CAdAddStall reply = new S2CAdAddStall();
            List<StallConfig> stalls = m_tables.Rows<StallConfig>();
            if (p.Stalls.Count >= stalls.Count || !WatchedAd(p, msg.adType))
            {
                req.Reply(Game.STALL_AD_GAIN, reply, -1);
                return;
            }
            OneStall stall = NewStall(p, stalls[p.Stalls.Count].TypeId);
            p.Stalls.Add(stall);
            reply.stall.Add(stall);
            req.Reply(Game.STALL_AD_GAIN, reply);
        }

        #endregion
    }
}
