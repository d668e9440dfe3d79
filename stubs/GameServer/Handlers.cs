// Stands in for the game's server: message dispatch, login, player attributes, vitality, ads and items.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoVO;
using Tiny.Config;

namespace GameServer
{
    internal static class Ids
    {
        public const int Exp = Tiny.Gamelogic.GameConst.ITEM_TYPE_ID_EXP;
        public const int Coin = Tiny.Gamelogic.GameConst.ITEM_TYPE_ID_GOLD;
        public const int Diamond = Tiny.Gamelogic.GameConst.ITEM_TYPE_ID_DIAMOND;
        public const int FairCoin = Tiny.Gamelogic.GameConst.ITEM_TYPE_ID_HOMEEXPO;
        public const int Vitality = 95000;

        public const int DemandBuild = Tiny.Gamelogic.DemandType.BUILD;
        public const int DemandPro = Tiny.Gamelogic.DemandType.PRO;
    }

    /// <summary>
    /// One client message being handled: who sent it and how to answer.
    /// </summary>
    internal sealed class Request
    {
        public Session Session;
        public Player Player;
        public short SeqNo;

        /// <summary>
        /// The answer to this request; it acknowledges the client's sequence number.
        /// </summary>
        public void Reply<T>(Game id, T message, sbyte failed = 0)
        {
            Session.Send((int)id, SeqNo, failed, message);
        }

        public void Push<T>(Game id, T message)
        {
            Session.Send((int)id, 0, 0, message);
        }
    }

    /// <summary>
    /// A handler for every message id the client sends, grouped by area in the Handlers.*.cs
    /// files. Each runs on the connection's thread under lock(player); what it changed in the
    /// player's money, items and cards is pushed after it.
    /// </summary>
    internal sealed partial class Handlers
    {
        private const int QuizActivityId = (int)Tiny.Gamelogic.ActivityType.QuestActivity;
        private const int TaskPrincipal = (int)Tiny.Gamelogic.TaskType.Principal;
        private const int TaskDaily = (int)Tiny.Gamelogic.TaskType.Daily;
        private const int TaskQuestions = (int)Tiny.Gamelogic.TaskType.Questions;
        private const int TaskDevelop = (int)Tiny.Gamelogic.TaskType.Develop;
        private const int TaskExhibition = (int)Tiny.Gamelogic.TaskType.Exhibition;
        private const int BuffTargetService = (int)Tiny.Gamelogic.BuffTarget.SERVICE;
        private const int BuffTargetCardHangup = (int)Tiny.Gamelogic.BuffTarget.CARD_HANGUP;
        private const int BuffTargetDecorationHangup = (int)Tiny.Gamelogic.BuffTarget.DECORATION_HANGUP;
        private const int BuffTargetStall = (int)Tiny.Gamelogic.BuffTarget.STALL;
        private const int BuffTargetChest = (int)Tiny.Gamelogic.BuffTarget.Chest;
        private const int BuffTargetBusinessExplore = (int)Tiny.Gamelogic.BuffTarget.BUSINESS_EXPLORE;
        private const int BuffCoinAddition = (int)Tiny.Gamelogic.BuffEffectType.COIN_ADDITION;
        private const int BuffCdAddition = (int)Tiny.Gamelogic.BuffEffectType.CD_ADDITION;
        private const int BuffItemCountAddition = (int)Tiny.Gamelogic.BuffEffectType.ITEM_COUNT_ADDITION;

        private readonly Tables m_tables;
        private readonly Dictionary<int, Action<Request, byte[]>> m_handlers = new Dictionary<int, Action<Request, byte[]>>();

        public Handlers(Tables tables)
        {
            m_tables = tables;
            On<C2SLogin>(Game.AUTH_LOGIN_CHECK, OnLogin);
            On<C2SHeartbeat>(Game.GT_PLAYER_HEARTBEAT, OnHeartbeat);
            On<C2SRecoverVitality>(Game.PLAYER_RECOVER_VITALITY, OnRecoverVitality);
            On<C2SAdvertisingIncome>(Game.PLAYER_ADVERTISING_INCOME, OnAdvertisingIncome);
            On<C2SAdSaveTimes>(Game.AD_SAVE_TIMES, OnAdSaveTimes);
            RegisterBuildings();
            RegisterTenants();
            RegisterDevelop();
            RegisterTech();
            RegisterChests();
            RegisterTrade();
            RegisterExpo();
            RegisterQuests();
            RegisterRooms();
            RegisterReconnect();
        }

        private void On<T>(Game id, Action<Request, T> handler)
        {
            m_handlers[(int)id] = (req, bytes) =>
            {
                T message;
                using (MemoryStream memory = new MemoryStream(bytes))
                {
                    message = ProtoBuf.Serializer.Deserialize<T>(memory);
                }
                handler(req, message);
            };
        }

        /// <summary>
        /// Server time: unix seconds, as the client reads serverTime.
        /// </summary>
        public static int Now
        {
            get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }

        public void Dispatch(Session session, int msgId, short seqNo, byte[] proto)
        {
            Action<Request, byte[]> handler;
            if (!m_handlers.TryGetValue(msgId, out handler))
            {
                Console.WriteLine("[GameServer] no handler for message " + msgId);
                return;
            }
            Request req = new Request { Session = session, Player = session.Player, SeqNo = seqNo };
            if (req.Player == null && msgId != (int)Game.AUTH_LOGIN_CHECK && msgId != (int)Game.GT_PLAYER_HEARTBEAT
                && msgId != ReconnectRequest)
            {
                Console.WriteLine("[GameServer] message " + msgId + " before login, dropped");
                return;
            }
            if (req.Player == null)
            {
                handler(req, proto);
                return;
            }
            lock (req.Player)
            {
                try
                {
                    handler(req, proto);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[GameServer] handler " + (Game)msgId + " failed: " + ex);
                }
                PushChanges(req);
            }
        }

        #region new player

        /// <summary>
        /// A new account's state, from the config tables.
        /// </summary>
        public Player NewPlayer(string account, long playerId)
        {
            Player p = new Player(account, playerId);
            p.Coin = InitInt("player_init_coin", 0);
            p.Diamond = InitInt("player_init_diamond", 0);
            p.FairCoin = InitInt("player_init_fairCoin", 0);
            p.Vitality = VitalityMax;
            p.LastRecoveryTime = Now;
            p.HangupStartTime = Now;
            p.ChargeTime = Now;
            InitBuildings(p);
            InitDevelop(p);
            InitTrade(p);
            InitPavilions(p);
            InitQuests(p);
            p.ChangedAttrs.Clear();
            p.ChangedItems.Clear();
            p.ChangedCards.Clear();
            p.DevelopChanged = false;
            p.PavilionsChanged = false;
            p.PendingPushes.Clear();
            return p;
        }

        #endregion

        #region config helpers

        /// <summary>
        /// An InitConfig value by its key name, or fallback when the table has no such row.
        /// </summary>
        private string InitValue(string name)
        {
            foreach (InitConfig row in m_tables.Rows<InitConfig>())
            {
                if (row.Key == name)
                {
                    return row.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// An InitConfig value by TypeId (rows 15, 17, 18, 19 as the client reads them); 0 when absent.
        /// </summary>
        private int InitById(int typeId)
        {
            InitConfig row = m_tables.Get<InitConfig>(typeId);
            int n;
            if (row != null && int.TryParse(row.Value, out n))
            {
                return n;
            }
            return 0;
        }

        private int InitInt(string name, int fallback)
        {
            string v = InitValue(name);
            int n;
            if (v != null && int.TryParse(v, out n))
            {
                return n;
            }
            return fallback;
        }

        private int VitalityMax
        {
            get { return InitInt("vitality_max", 0); }
        }

        private int VitalityRecoverSeconds
        {
            get { return InitInt("vitality_recover_time", 0) * 60; }
        }

        private ExpConfig ExpRow(int level)
        {
            return m_tables.Get<ExpConfig>(level);
        }

        /// <summary>
        /// Every entry of a reward written "type_value_add,type_value_add": coin (98000) is
        /// value × ExpConfig(level).RewardPer + add, anything else value. Empty for "" or "-1".
        /// </summary>
        private List<ShowItemInfo> LevelRewards(Player p, string text)
        {
            List<ShowItemInfo> list = new List<ShowItemInfo>();
            if (string.IsNullOrEmpty(text) || text == "-1")
            {
                return list;
            }
            ExpConfig exp = ExpRow(p.Level);
            foreach (string entry in text.Split(','))
            {
                string[] a = entry.Trim().Split('_');
                int type, value;
                if (a.Length < 2 || !int.TryParse(a[0], out type) || !int.TryParse(a[1], out value))
                {
                    continue;
                }
                int add = a.Length > 2 ? int.Parse(a[2]) : 0;
                int count = type == Ids.Coin ? value * (exp != null ? exp.RewardPer : 1) + add : value;
                list.Add(new ShowItemInfo { itemConfigId = type, count = count });
            }
            return list;
        }

        /// <summary>
        /// The items with equal ids added together, in the order they first come: replies the
        /// client reads into a dictionary by item id.
        /// </summary>
        private static List<ShowItemInfo> Merged(List<ShowItemInfo> items)
        {
            List<ShowItemInfo> merged = new List<ShowItemInfo>();
            foreach (ShowItemInfo item in items)
            {
                ShowItemInfo same = merged.Find(x => x.itemConfigId == item.itemConfigId);
                if (same != null)
                {
                    same.count += item.count;
                }
                else
                {
                    merged.Add(new ShowItemInfo { itemConfigId = item.itemConfigId, count = item.count });
                }
            }
            return merged;
        }

        #endregion

        #region buffs from tech cards

        /// <summary>
        /// The sum of the card buffs on (target, effect) for child id (or all: -1), as the client's
        /// TechnologyContext.GetBuffValue: x fixed, y fraction.
        /// </summary>
        private void Buff(Player p, int target, int effect, int childId, out float x, out float y)
        {
            x = 0;
            y = 0;
            foreach (TechCardInfo card in p.Cards.Values)
            {
                BuffData b = card.buffData;
                if (b == null || b.objectId != target || b.effectType != effect)
                {
                    continue;
                }
                if (b.subObjectId.Contains(-1) || b.subObjectId.Contains(childId))
                {
                    if (b.additionType == 0)
                    {
                        x += b.additionVal / 1000f;
                    }
                    else
                    {
                        y += b.additionVal / 1000f;
                    }
                }
            }
        }

        private int WithBuff(Player p, int value, int target, int effect, int childId)
        {
            float x, y;
            Buff(p, target, effect, childId, out x, out y);
            return (int)Math.Floor(value * (1 + y)) + (int)Math.Floor(x);
        }

        #endregion

        #region rewards

        /// <summary>
        /// Gives one reward: money, exp (with level-ups), vitality, a tech card's pieces, a chest, or an item.
        /// </summary>
        private void Give(Player p, int itemId, long count)
        {
            if (count <= 0)
            {
                return;
            }
            if (itemId == Ids.Exp)
            {
                p.Add(Ids.Exp, count);
                LevelUp(p);
                return;
            }
            if (itemId == Ids.Coin || itemId == Ids.Diamond || itemId == Ids.FairCoin)
            {
                p.Add(itemId, count);
                return;
            }
            if (itemId == Ids.Vitality)
            {
                //recovered points first, then the gift on top (it may pass vitality_max)
                RecoverVitality(p);
                p.Vitality += (int)count;
                if (p.Vitality >= VitalityMax)
                {
                    p.LastRecoveryTime = Now;
                }
                p.ChangedAttrs.Add("vitality");
                return;
            }
            CardConfig card = FindCardByItem(itemId);
            if (card != null)
            {
                AddCardPieces(p, card, (int)count);
                return;
            }
            if (m_tables.Get<BoxConfig>(itemId) != null)
            {
                for (int i = 0; i < count; i++)
                {
                    AddBagBox(p, itemId);
                }
                return;
            }
            p.Add(itemId, count);
        }

        private void Give(Player p, List<ShowItemInfo> items)
        {
            foreach (ShowItemInfo item in items)
            {
                Give(p, item.itemConfigId, item.count);
            }
        }

        /// <summary>
        /// A chest's rewardList entries ["itemId", "count"].
        /// </summary>
        private static List<int[]> BoxRewards(BoxConfig cfg)
        {
            List<int[]> list = new List<int[]>();
            foreach (List<string> entry in cfg.rewardList ?? new List<List<string>>())
            {
                int id, count;
                if (entry.Count >= 2 && int.TryParse(entry[0], out id) && int.TryParse(entry[1], out count))
                {
                    list.Add(new[] { id, count });
                }
            }
            return list;
        }

        /// <summary>
        /// The items to show; a card's pieces name their card (objId), as the client looks it up.
        /// </summary>
        private List<ShowItemInfo> ToShowItems(List<int[]> pairs)
        {
            List<ShowItemInfo> list = new List<ShowItemInfo>();
            foreach (int[] pair in pairs)
            {
                CardConfig card = FindCardByItem(pair[0]);
                list.Add(new ShowItemInfo { itemConfigId = pair[0], count = pair[1], objId = card != null ? card.TypeId : 0 });
            }
            return list;
        }

        /// <summary>
        /// Exp is a running total, as the client reads it: ExpConfig(level).Exp is the total at which
        /// that level ends, so the player goes up while exp reaches it; the last row is the top level.
        /// </summary>
        private void LevelUp(Player p)
        {
            while (true)
            {
                ExpConfig row = ExpRow(p.Level);
                ExpConfig next = ExpRow(p.Level + 1);
                if (row == null || next == null || row.Exp <= 0 || p.Exp < row.Exp)
                {
                    break;
                }
                p.Level++;
                p.ChangedAttrs.Add("level");
                p.ChangedAttrs.Add("exp");
            }
            if (p.ChangedAttrs.Contains("level"))
            {
                UpdatePavilions(p);
                UpdateActivities(p);
            }
        }

        /// <summary>
        /// Pushes what the handler changed: attributes, items, cards, develop list, pavilions.
        /// </summary>
        private void PushChanges(Request req)
        {
            Player p = req.Player;
            if (p.ChangedAttrs.Count > 0)
            {
                S2CUpdatePlayerAttr attr = new S2CUpdatePlayerAttr();
                //level before exp: the client's level-up event reads playerInfo.level as the old level,
                //and the info bar works out the exp of the level it holds when exp arrives
                foreach (string name in new[] { "coin", "diamond", "fairCoin", "level", "exp", "vitality" })
                {
                    if (p.ChangedAttrs.Contains(name))
                    {
                        attr.resData.Add(new PlayerAttribute { attributeName = name, value = AttrValue(p, name) });
                    }
                }
                p.ChangedAttrs.Clear();
                req.Push(Game.PLAYER_ATTRIBUTE_RESOURCE, attr);
            }
            if (p.ChangedItems.Count > 0)
            {
                S2CSynchronizeItems items = new S2CSynchronizeItems();
                foreach (int id in p.ChangedItems)
                {
                    int n;
                    p.Items.TryGetValue(id, out n);
                    items.generalItems.Add(new GeneralItem { itemConfigId = id, count = n });
                }
                p.ChangedItems.Clear();
                req.Push(Game.PLAYER_ITEMS_SYNCHRONOUS, items);
            }
            if (p.ChangedCards.Count > 0)
            {
                S2CUpdateTechCards cards = new S2CUpdateTechCards();
                foreach (int id in p.ChangedCards)
                {
                    cards.cardInfos.Add(p.Cards[id]);
                }
                p.ChangedCards.Clear();
                req.Push(Game.TECH_CARDS_UPDATE, cards);
            }
            if (p.DevelopChanged)
            {
                p.DevelopChanged = false;
                req.Push(Game.DEVELOP_LIST, DevelopList(p));
            }
            if (p.PavilionsChanged)
            {
                p.PavilionsChanged = false;
                req.Push(Game.PAVILION_LIST, PavilionList(p));
            }
            List<Action<Request>> pending = new List<Action<Request>>(p.PendingPushes);
            p.PendingPushes.Clear();
            foreach (Action<Request> push in pending)
            {
                push(req);
            }
        }

        private static long AttrValue(Player p, string name)
        {
            switch (name)
            {
                case "coin": return p.Coin;
                case "diamond": return p.Diamond;
                case "fairCoin": return p.FairCoin;
                case "exp": return p.Exp;
                case "level": return p.Level;
                case "vitality": return p.Vitality;
            }
            return 0;
        }

        private static ResultData Ok()
        {
            return new ResultData { result = 0 };
        }

        /// <summary>
        /// A refused action: result 1 (the value BattleModel, ExhibitionModel and ActivityServer test).
        /// </summary>
        private static ResultData Fail(int errorCode)
        {
            return new ResultData { result = 1, errorCode = errorCode };
        }

        #endregion

        #region login and player

        private void OnLogin(Request req, C2SLogin msg)
        {
            Player p = req.Session.Login(msg.account, msg.connectKey);
            if (p == null)
            {
                Console.WriteLine("[GameServer] login refused for account " + msg.account);
                req.Reply(Game.AUTH_LOGIN_CHECK, new S2CLogin { result = 1 });
                return;
            }
            lock (p)
            {
                req.Session.Player = p;
                req.Player = p;
                p.Session = req.Session;
                RecoverVitality(p);
                p.OfflineTime = p.LogoutTime > 0 ? Now - p.LogoutTime : 0;
                S2CLogin login = new S2CLogin();
                login.result = 0;
                login.playerId = p.PlayerId;
                login.name = p.Name;
                login.newRole = p.NewRole;
                login.reconnectKey = p.ConnectKey;
                login.serverTime = Now;
                p.NewRole = false;
                req.Reply(Game.AUTH_LOGIN_CHECK, login);

                NewAdDay(p);
                S2CAdWatchTimes ads = new S2CAdWatchTimes();
                foreach (KeyValuePair<int, int> pair in p.AdWatchTimes)
                {
                    ads.adInfo.Add(new AdInfo { advertisingType = pair.Key, watchTimes = pair.Value });
                }
                req.Push(Game.AD_WATCH_TIMES, ads);

                S2CSynchronizeItems items = new S2CSynchronizeItems();
                foreach (KeyValuePair<int, int> pair in p.Items)
                {
                    items.generalItems.Add(new GeneralItem { itemConfigId = pair.Key, count = pair.Value });
                }
                req.Push(Game.PLAYER_ITEMS_SYNCHRONOUS, items);

                S2CTechCards cards = new S2CTechCards();
                cards.cardInfos.AddRange(p.Cards.Values);
                req.Push(Game.TECH_CARDS_LIST, cards);

                S2CPlayerInfo info = new S2CPlayerInfo();
                info.playerInfo = PlayerInfo(p);
                req.Push(Game.GT_PLAYER_INFO, info);
                req.Push(Game.BUILD_UNLOCKED_HOUSE, UnlockedHouses(p.Buildings.Keys.Concat(p.Apartments.Keys)));
                req.Push(Game.BUILD_TENANTS, RentedTenants(p));
                p.ChangedAttrs.Clear();
                p.ChangedItems.Clear();
                p.ChangedCards.Clear();
                p.PendingPushes.Clear();
                p.ActivitiesSent = false;
            }
        }

        private static PlayerInfo PlayerInfo(Player p)
        {
            PlayerInfo info = new PlayerInfo();
            info.name = p.Name;
            info.level = p.Level;
            info.exp = (int)p.Exp;
            info.coin = p.Coin;
            info.diamond = p.Diamond;
            info.fairCoin = p.FairCoin;
            info.offlineTime = p.OfflineTime;
            return info;
        }

        private void OnHeartbeat(Request req, C2SHeartbeat msg)
        {
            S2CHeartbeat beat = new S2CHeartbeat();
            beat.serverTime = Now;
            req.Session.Send((int)Game.GT_PLAYER_HEARTBEAT, 0, 0, beat);
        }

        /// <summary>
        /// One vitality point comes back every vitality_recover_time minutes up to vitality_max;
        /// LastRecoveryTime moves by whole periods and is now while vitality is full.
        /// </summary>
        private void RecoverVitality(Player p)
        {
            int max = VitalityMax;
            int period = VitalityRecoverSeconds;
            int now = Now;
            if (p.Vitality >= max || period <= 0)
            {
                p.LastRecoveryTime = now;
                return;
            }
            int n = (now - p.LastRecoveryTime) / period;
            if (n <= 0)
            {
                return;
            }
            p.Vitality = Math.Min(max, p.Vitality + n);
            p.LastRecoveryTime = p.Vitality >= max ? now : p.LastRecoveryTime + n * period;
        }

        private void OnRecoverVitality(Request req, C2SRecoverVitality msg)
        {
            Player p = req.Player;
            RecoverVitality(p);
            S2CRecoverVitality reply = new S2CRecoverVitality();
            reply.vitality = p.Vitality;
            reply.lastRecoveryTime = p.LastRecoveryTime;
            req.Reply(Game.PLAYER_RECOVER_VITALITY, reply);
        }

        /// <summary>
        /// Spends one vitality point (a recruit); false when there is none.
        /// </summary>
        private bool SpendVitality(Player p)
        {
            RecoverVitality(p);
            if (p.Vitality <= 0)
            {
                return false;
            }
            if (p.Vitality >= VitalityMax)
            {
                p.LastRecoveryTime = Now;
            }
            p.Vitality--;
            p.ChangedAttrs.Add("vitality");
            return true;
        }

        private void OnAdvertisingIncome(Request req, C2SAdvertisingIncome msg)
        {
            Player p = req.Player;
            bool success = msg.count > 0 && WatchedAd(p, msg.advertisingType);
            if (success)
            {
                Give(p, msg.incomeItemId, msg.count);
            }
            req.Reply(Game.PLAYER_ADVERTISING_INCOME, new S2CAdvertisingIncome { success = success });
        }

        private void OnAdSaveTimes(Request req, C2SAdSaveTimes msg)
        {
            NewAdDay(req.Player);
            req.Player.AdWatchTimes[msg.advertisingType] = msg.times;
        }

        /// <summary>
        /// An ad the client reports as watched: known to AdConfig and within its daily TimesLimit
        /// (0 = none); counted per type, the counts starting over each day.
        /// </summary>
        private bool WatchedAd(Player p, int adTypeId)
        {
            AdConfig ad = adTypeId > 0 ? m_tables.Get<AdConfig>(adTypeId) : null;
            if (ad == null)
            {
                return false;
            }
            NewAdDay(p);
            int served;
            p.AdServed.TryGetValue(adTypeId, out served);
            if (ad.TimesLimit > 0 && served >= ad.TimesLimit)
            {
                return false;
            }
            p.AdServed[adTypeId] = served + 1;
            int saved;
            p.AdWatchTimes.TryGetValue(adTypeId, out saved);
            p.AdWatchTimes[adTypeId] = Math.Max(saved, served + 1);
            return true;
        }

        private void NewAdDay(Player p)
        {
            int day = StallDay(Now);
            if (p.AdDay != day)
            {
                p.AdDay = day;
                p.AdWatchTimes.Clear();
                p.AdServed.Clear();
            }
        }

        private int AdRewardInt(int adTypeId, int fallback)
        {
            AdConfig ad = m_tables.Get<AdConfig>(adTypeId);
            int n;
            if (ad != null && int.TryParse(ad.Reward, out n))
            {
                return n;
            }
            return fallback;
        }

        #endregion
    }
}
