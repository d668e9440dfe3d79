// Stands in for the game's server: what it keeps for one account (kept on disk by PlayerStore).
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoVO;

namespace GameServer
{
    /// <summary>
    /// Plain per-account state. Handlers change it under lock(player); Give/Take note which
    /// attributes and items changed so the session can push them after the handler. The public
    /// fields are what PlayerStore writes as JSON; the connection, the random source and the
    /// changes waiting to be pushed are not kept.
    /// </summary>
    internal sealed class Player
    {
        public readonly string Account;
        public readonly long PlayerId;
        public string ConnectKey;
        public bool NewRole = true;
        [JsonIgnore]
        public Session Session;

        public int Level = 1;
        public long Exp;
        public long Coin;
        public long Diamond;
        public long FairCoin;
        public int Vitality;
        public int LastRecoveryTime;
        public int OfflineTime;
        //when the account's last connection closed (0: never)
        public int LogoutTime;
        public readonly Dictionary<int, int> Items = new Dictionary<int, int>();
        //ad type -> times today, as the client saved them (AD_SAVE_TIMES) or the server counted them
        public readonly Dictionary<int, int> AdWatchTimes = new Dictionary<int, int>();
        //ad type -> ads the server accepted today (the daily limit)
        public readonly Dictionary<int, int> AdServed = new Dictionary<int, int>();
        public int AdDay = -1;

        //buildings (types 1 and 3) and apartments (type 2): buildingId -> data
        public readonly Dictionary<int, BusinessBuildingData> Buildings = new Dictionary<int, BusinessBuildingData>();
        public readonly Dictionary<int, ApartmentData> Apartments = new Dictionary<int, ApartmentData>();
        public readonly Dictionary<int, ServiceData> Services = new Dictionary<int, ServiceData>();

        public readonly List<TenantDemand> Tenants = new List<TenantDemand>();
        public int NextTenantId = 1;
        public int NextDemandId = 1;
        //tenants rented into the houses' beds, as the client sent them
        public readonly List<TenantInfo> RentedTenants = new List<TenantInfo>();

        public readonly Dictionary<int, DevelopData> Develops = new Dictionary<int, DevelopData>();
        public readonly List<int> DevelopStages = new List<int>();

        public readonly Dictionary<int, TechCardInfo> Cards = new Dictionary<int, TechCardInfo>();
        public int HangupStartTime;

        //chests: bag boxId -> box type; unlock column -> box in it
        public readonly Dictionary<int, int> BagBoxes = new Dictionary<int, int>();
        public readonly Dictionary<int, UnlockingBox> UnlockBoxes = new Dictionary<int, UnlockingBox>();
        public int NextBoxId = 1;

        public readonly Dictionary<int, TradePoint> TradePoints = new Dictionary<int, TradePoint>();
        public readonly Dictionary<int, TradePersonnel> TradePersonnels = new Dictionary<int, TradePersonnel>();
        //a running point's progress at its startTime (the points show it as of now)
        public readonly Dictionary<int, int> TradeProgress = new Dictionary<int, int>();

        public readonly Dictionary<int, int> Pavilions = new Dictionary<int, int>();
        public int ChargeTime;

        public readonly List<OneStall> Stalls = new List<OneStall>();
        public int StallDay = -1;
        //stallId * 10 + gridIndex of bought goods already sold or thrown away
        public readonly HashSet<int> RecycledGrids = new HashSet<int>();

        public readonly Dictionary<int, QuestData> Quests = new Dictionary<int, QuestData>();
        public int NextQuestId = 1;
        //task config ids claimed (daily ones come back the next day)
        public readonly HashSet<int> DoneTasks = new HashSet<int>();
        public int RefreshNum;
        public int RefreshDay = -1;

        //renovation rooms: roomId -> room as last saved; items unlocked with coin
        public readonly Dictionary<int, RoomInfo> Rooms = new Dictionary<int, RoomInfo>();
        public readonly List<int> UnlockFurnitures = new List<int>();

        //activity config id -> start time (0 = not started)
        public readonly Dictionary<int, int> Activities = new Dictionary<int, int>();
        public bool ActivitiesSent;

        //changes noted since the last push
        [JsonIgnore]
        public readonly HashSet<string> ChangedAttrs = new HashSet<string>();
        [JsonIgnore]
        public readonly HashSet<int> ChangedItems = new HashSet<int>();
        [JsonIgnore]
        public readonly HashSet<int> ChangedCards = new HashSet<int>();
        [JsonIgnore]
        public bool DevelopChanged;
        [JsonIgnore]
        public bool PavilionsChanged;
        [JsonIgnore]
        public readonly List<Action<Request>> PendingPushes = new List<Action<Request>>();

        [JsonIgnore]
        public readonly Random Random;

        public Player(string account, long playerId)
        {
            Account = account;
            PlayerId = playerId;
            Random = new Random((int)playerId);
        }

        [JsonIgnore]
        public string Name
        {
            get { return Account; }
        }

        public sealed class UnlockingBox
        {
            public int BoxId;
            public int BoxTypeId;
            //server time when the box may open
            public int EndTime;
        }

        public long GetMoney(int itemId)
        {
            switch (itemId)
            {
                case Ids.Coin: return Coin;
                case Ids.Diamond: return Diamond;
                case Ids.FairCoin: return FairCoin;
                case Ids.Exp: return Exp;
            }
            int n;
            Items.TryGetValue(itemId, out n);
            return n;
        }

        public bool Has(int itemId, long count)
        {
            return GetMoney(itemId) >= count;
        }

        /// <summary>
        /// Takes count of the item when there is enough; false (nothing taken) otherwise.
        /// </summary>
        public bool Take(int itemId, long count)
        {
            if (count <= 0)
            {
                return true;
            }
            if (!Has(itemId, count))
            {
                return false;
            }
            Add(itemId, -count);
            return true;
        }

        /// <summary>
        /// Plain add of money, exp or an item; Handlers.Give adds level-ups, cards and chests.
        /// </summary>
        public void Add(int itemId, long count)
        {
            switch (itemId)
            {
                case Ids.Coin:
                    Coin += count;
                    ChangedAttrs.Add("coin");
                    return;
                case Ids.Diamond:
                    Diamond += count;
                    ChangedAttrs.Add("diamond");
                    return;
                case Ids.FairCoin:
                    FairCoin += count;
                    ChangedAttrs.Add("fairCoin");
                    return;
                case Ids.Exp:
                    Exp += count;
                    ChangedAttrs.Add("exp");
                    return;
            }
            int n;
            Items.TryGetValue(itemId, out n);
            n += (int)count;
            if (n <= 0)
            {
                Items.Remove(itemId);
            }
            else
            {
                Items[itemId] = n;
            }
            ChangedItems.Add(itemId);
        }
    }
}
