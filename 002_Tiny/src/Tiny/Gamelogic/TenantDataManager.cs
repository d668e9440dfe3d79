/*
 * Keeps the client-side tenant pools for the building game. Look-house tenants are rolled per room
 * from config weights, owned tenants are loaded from the server, shown tenants are those currently
 * on screen in a room, and task tenants serve the shared bag display. Every pool holds TenantData
 * objects whose Id comes from one running counter. A tenant becomes visible when CreateTenantView
 * gives it an ECS entity with view, head, foot, clip and behaviour components. InitData must run
 * first: it hashes the animation names, groups AI configs by time interval and registers the
 * tenants message handler. Add and terminate requests are sent to the server and applied locally
 * without waiting for a reply, and signals report pool counts to listeners.
 */
using ProtoVO;
using System;
using System.Collections;
using System.Collections.Generic;
using Tiny.Config;
using Tiny.Coroutine;
using Tiny.Gamelogic;
using Tiny.Network;
using Tiny.SimpleECS;
using UnityEngine;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客数据管理
    /// </summary>
    public class TenantDataManager : Singleton<TenantDataManager>
    {
        //----------------数据
        /// <summary>
        /// AI信息
        /// </summary>
        public readonly Dictionary<int, Dictionary<int, AIConfig>> AIBehaviours = new Dictionary<int, Dictionary<int, AIConfig>>();
        /// <summary>
        /// 出租租客
        /// </summary>
        public readonly Dictionary<int, Dictionary<int, TenantData>> LookHouseTenants = new Dictionary<int, Dictionary<int, TenantData>>();
        /// <summary>
        /// 我的租客
        /// </summary>
        public readonly Dictionary<int, TenantData> MyTenants = new Dictionary<int, TenantData>();
        /// <summary>
        /// 正在显示租客
        /// </summary>
        public readonly Dictionary<int, TenantData> ViewTenants = new Dictionary<int, TenantData>();
        /// <summary>
        /// 任务租客，背包通用组件使用的租客
        /// </summary>
        public readonly Dictionary<int, TenantData> TaskTenants = new Dictionary<int, TenantData>();
        /// <summary>
        /// Id of the tenant whose focus marker was last turned on; -1 until the first ShowFoucs
        /// call, so no earlier tenant is found to switch off.
        /// </summary>
        private int m_preivewFoucsId = -1;
        /// <summary>
        /// Running counter shared by look-house, owned and task tenants, so ids stay distinct
        /// across all pools for the life of this manager; it only ever increases.
        /// </summary>
        private int m_id;
        /// <summary>
        /// Last time interval seen by UpdateTenant; a change in GameData's interval is detected by
        /// comparing against this value.
        /// </summary>
        private TimeIntervalType m_tInterval;
        /// <summary>
        /// Coroutine task for a delayed look-house refresh; while it is running, further refresh
        /// requests are rejected.
        /// </summary>
        private Task m_task;

        /// <summary>
        /// Must be called once before the other methods. A second call would register the network
        /// handler again, and InitAIBehaviours would throw on duplicate keys.
        /// </summary>
        public void InitData()
        {
            //------------租客的动画
            ClipHash.BathtupDown = Animator.StringToHash("BathtupDown");
            ClipHash.Bathtuping = Animator.StringToHash("Bathtuping");
            ClipHash.BathtupUp = Animator.StringToHash("BathtupUp");

            ClipHash.WCDown = Animator.StringToHash("WCDown");
            ClipHash.WCing = Animator.StringToHash("WCing");
            ClipHash.WCUp = Animator.StringToHash("WCUp");

            ClipHash.SleepGotoBed = Animator.StringToHash("SleepGotoBed");
            ClipHash.Sleeping = Animator.StringToHash("Sleeping");
            ClipHash.SleepGetup = Animator.StringToHash("SleepGetup");

            ClipHash.PhoneTake = Animator.StringToHash("PhoneTake");
            ClipHash.PhoneCalling = Animator.StringToHash("PhoneCalling");
            ClipHash.PhonePlaying = Animator.StringToHash("PhonePlaying");
            ClipHash.PhoneStop = Animator.StringToHash("PhoneStop");

            ClipHash.RunMachine = Animator.StringToHash("RunMachine");
            ClipHash.Runing = Animator.StringToHash("Runing");
            ClipHash.RunStop = Animator.StringToHash("RunStop");

            ClipHash.PianoDown = Animator.StringToHash("PianoDown");
            ClipHash.Pianoing = Animator.StringToHash("Pianoing");
            ClipHash.PianoUp = Animator.StringToHash("PianoUp");

            ClipHash.Eat = Animator.StringToHash("Eat");

            ClipHash.IceboxFood = Animator.StringToHash("IceboxFood");
            ClipHash.Looking = Animator.StringToHash("Looking");
            ClipHash.Walk = Animator.StringToHash("Walk");
            ClipHash.Idle = Animator.StringToHash("Idle");
            // FoodWalk reuses the Walk state hash instead of a state of its own.
            ClipHash.FoodWalk = Animator.StringToHash("Walk");
            ClipHash.GoodsLaunch = Animator.StringToHash("Take 001");

            // The AI tables have to be built before any tenant is created, because every creation
            // path calls GetCurAIBehaviours.
            InitAIBehaviours();
            // Owned tenants arrive only through this server message, which ResponseTenantsCallback
            // decodes into MyTenants.
            NetManager.Instance.AddMsgEvent(Game.BUILD_TENANTS, ResponseTenantsCallback);
        }

        /// <summary>
        /// Entities are removed before the dictionaries are cleared, because each entity is reached
        /// only through its TenantData.E.
        /// </summary>
        public void Dispose()
        {
            // ClearLookHouseTenants empties only the inner per-room dictionary, never the outer
            // map, so iterating LookHouseTenants here does not change the collection being walked.
            foreach (var iter in LookHouseTenants)
            {
                int roomId = iter.Key;
                ClearLookHouseTenantView(roomId);
                ClearLookHouseTenants(roomId);
            }

            DeleteMyTenantView();
            MyTenants.Clear();
            ClearTaskTenant();
            TaskTenants.Clear();
            ViewTenants.Clear();
        }

        /// <summary>
        /// Groups every AIConfig first by TimeInterval and then by TypeId. Dictionary.Add throws if
        /// two configs share the same TypeId within one interval.
        /// </summary>
        private void InitAIBehaviours()
        {
            var configs = ConfigManager.Instance.GetDatas<AIConfig>();
            foreach (var iter in configs)
            {
                var config = iter.Value;
                if (!AIBehaviours.TryGetValue(config.TimeInterval, out var dic))
                {
                    dic = new Dictionary<int, AIConfig>();
                    AIBehaviours.Add(config.TimeInterval, dic);
                }
                dic.Add(config.TypeId, config);
            }
        }

        /// <summary>
        /// 获取当前活动
        /// </summary>
        /// <param name="timeType"></param>
        /// <returns></returns>
        public Dictionary<int, AIConfig> GetCurAIBehaviours(TimeIntervalType timeType)
        {
            // The indexer throws KeyNotFoundException when no AIConfig exists for the interval, so
            // each interval used by callers needs at least one config row.
            return AIBehaviours[((int)timeType)];
        }

        /// <summary>
        /// 创建图形显示
        /// </summary>
        /// <param name="data"></param>
        /// <param name="pos"></param>
        public void CreateTenantView(TenantData data, Vector3 pos)
        {
            // The spawn height comes from the room's building config, so RoomId must be a valid
            // CityBuildingConfig key before the view is made.
            var ccd = ConfigManager.Instance.Get<CityBuildingConfig>(data.RoomId);
            data.SpawnOffsetY = ccd.BuildingHigh;

            var e = EcsManager.Instance.CreateEntity();
            data.E = e;

            // Only x and z of the given position are kept; y is replaced by the building height.
            // Re-showing a stored Position therefore lands on the same floor.
            data.Position = new Vector3(pos.x, data.SpawnOffsetY, pos.z);
            data.Rotation = Quaternion.identity;
            // Clearing the current behaviour means that every view, new or re-created, starts with
            // no behaviour selected.
            data.CurAIBehaviour = null;

            // All components receive the same TenantData instance, so changes made through the
            // data, such as ShowFoucs, are visible to the components.
            var tenantView = e.AddComponent<CTenantView>(data);
            tenantView.AssetId = data.ConfigData.ModelCRC;
            tenantView.Position = data.Position;
            tenantView.Rotation = data.Rotation;

            e.AddComponent<CTenantHeadView>(data);
            e.AddComponent<CTenantFootView>(data);
            e.AddComponent<CTenantClip>(data);
            e.AddComponent<CTenantBehaviour>(data);
        }

        /// <summary>
        /// Polled repeatedly; it refreshes behaviour tables only when the game's time interval
        /// changes. Only owned tenants are updated, while look-house and task tenants keep the
        /// table they were created with.
        /// </summary>
        public void UpdateTenant()
        {
            if (Singleton<GameData>.Instance.TimeInterval != m_tInterval)
            {
                m_tInterval = Singleton<GameData>.Instance.TimeInterval;
                foreach (var iter in MyTenants)
                {
                    iter.Value.AIBehaviours = GetCurAIBehaviours(m_tInterval);
                }
            }
        }

        //-------------------------------背包通用租客显示--任务租客----------------
        public TenantData GetTaskTenant(int id)
        {
            // Returns null when the id is unknown.
            TaskTenants.TryGetValue(id, out TenantData data);
            return data;
        }

        private void AddTaskTenant(TenantData data)
        {
            TaskTenants.Add(data.Id, data);
        }

        private void RemoveTaskTenant(int id)
        {
            // The id must be present; for an unknown id GetTaskTenant returns null and
            // dereferencing E throws.
            GetTaskTenant(id).E.Remove();
            TaskTenants.Remove(id);
        }

        /// <summary>
        /// 通用背包显示
        /// </summary>
        public void CreateTaskTenant(int configId, TimeIntervalType aiType, Room r, RoomData rd)
        {
            // The given room is made current first, so the random navigation point below is taken
            // inside that room.
            RoomDataManager.Instance.SetCurRoomData(r, rd);

            TenantData data = new TenantData();
            data.Id = m_id;
            data.HouseId = r.roomId;
            data.RoomId = r.roomId;
            data.ConfigData = ConfigManager.Instance.Get<TenantConfig>(configId);
            data.CurAIBehaviour = null;
            // The behaviour table comes from the interval passed in, not from the game clock, so
            // the shown tenant acts as if in that period.
            data.AIBehaviours = GetCurAIBehaviours(aiType);

            Vector3 pos = RoomDataManager.Instance.CurRoomData.GetNavRandomPoint();
            CreateTenantView(data, pos);
            // The counter is advanced after the view is made. AddTaskTenant uses the id already
            // stored in data.Id.
            m_id++;
            AddTaskTenant(data);
        }

        /// <summary>
        /// Removes every task tenant's entity and then empties the pool. Dispose also relies on
        /// this method.
        /// </summary>
        public void ClearTaskTenant()
        {
            foreach (var iter in TaskTenants)
            {
                TenantData data = iter.Value;
                data.E.Remove();
            }
            TaskTenants.Clear();
        }

        //------------------出租租户----------------------
        private void AddLookHouseTenant(TenantData data)
        {
            // Creates the room's inner dictionary on first use, so GetLookHouseTenant returns null
            // only for rooms that never had a look-house tenant.
            if (!LookHouseTenants.TryGetValue(data.RoomId, out Dictionary<int, TenantData> ts))
            {
                ts = new Dictionary<int, TenantData>();
                LookHouseTenants.Add(data.RoomId, ts);
            }

            // A duplicate id is ignored, but the count signal is still sent with the unchanged
            // count.
            if (!ts.ContainsKey(data.Id))
            {
                ts.Add(data.Id, data);
            }

            SignalManager.Instance.LookHouseTenantCount.Dispatch(data.RoomId, ts.Count);
        }

        /// <summary>
        /// Both the room and the id must exist, because the entity lookup is dereferenced without a
        /// null check. The entity is removed before the data is dropped from the room's dictionary.
        /// </summary>
        private void RemoveLookHouseTenant(int roomId, int id)
        {
            var ts = GetLookHouseTenant(roomId);
            GetLookHouseTenant(roomId, id).E.Remove();
            ts.Remove(id);
            SignalManager.Instance.LookHouseTenantCount.Dispatch(roomId, ts.Count);
        }

        public void ClearLookHouseTenants(int roomId)
        {
            var ts = GetLookHouseTenant(roomId);
            if (ts != null && ts.Count > 0)
            {
                // Keys are copied first because RemoveLookHouseTenant removes entries from ts, and
                // changing a dictionary while enumerating it throws.
                List<int> ids = new List<int>();
                foreach (var iter in ts)
                {
                    ids.Add(iter.Key);
                }

                for (int i = 0; i < ids.Count; i++)
                {
                    RemoveLookHouseTenant(roomId, ids[i]);
                }

                ids.Clear();
                // The room's inner dictionary is kept, now empty, rather than being removed from
                // LookHouseTenants.
                ts.Clear();
            }
        }

        /// <summary>
        /// Rolls one candidate tenant's starting attributes from the config ranges, shows it at pos
        /// and files it under the house.
        /// </summary>
        private TenantData CreateLookHouseTenant(TenantConfig configData, int houseId, Vector3 pos)
        {
            TenantData data = new TenantData();
            data.Id = m_id;
            data.HouseId = houseId;
            data.RoomId = houseId;
            data.ConfigData = configData;
            data.CurAIBehaviour = null;
            data.AIBehaviours = GetCurAIBehaviours(TimeIntervalType.LookHouse);
            // The integer Random.Range excludes its maximum, hence the +1: a Min of 2 and Max of 5
            // yields 2..5 inclusive.
            data.TechnologyInit = UnityEngine.Random.Range(configData.TechnologyMin, configData.TechnologyMax + 1);
            data.EntertainmentInit = UnityEngine.Random.Range(configData.EntertainmentMin, configData.EntertainmentMax + 1);
            data.NaturalInit = UnityEngine.Random.Range(configData.NaturalMin, configData.NaturalMax + 1);
            data.ArtInit = UnityEngine.Random.Range(configData.ArtMin, configData.ArtMax + 1);
            data.SportInit = UnityEngine.Random.Range(configData.SportMin, configData.SportMax + 1);
            data.WealthInit = UnityEngine.Random.Range(configData.WealthMin, configData.WealthMax + 1);
            // The float overload includes its maximum, so adding 0.01 widens the satisfaction
            // range slightly above SatisfactionMax.
            data.SatisfactionInit = UnityEngine.Random.Range(configData.SatisfactionMin, configData.SatisfactionMax + 0.01f);
            // The view is created before AddLookHouseTenant so that data.E is already set when the
            // tenant joins the pool.
            CreateTenantView(data, pos);
            AddLookHouseTenant(data);
            m_id++;
            // Runs after all *Init values have been rolled, since it is given the finished data.
            data.InitCultureAttr();
            return data;
        }

        /// <summary>
        /// Removes only the entities and keeps the data, so CreateRandomLookHouseTenants can later
        /// show the same tenants again at their stored positions.
        /// </summary>
        public void ClearLookHouseTenantView(int roomId)
        {
            var ts = GetLookHouseTenant(roomId);
            if (ts != null && ts.Count > 0)
            {
                foreach (var iter in ts)
                {
                    TenantData data = iter.Value;
                    data.E.Remove();
                }
            }
        }

        public TenantData GetLookHouseTenant(int roomId, int id)
        {
            TenantData data = null;
            var ts = GetLookHouseTenant(roomId);
            if (ts != null)
            {
                ts.TryGetValue(id, out data);
            }

            return data;
        }

        /// <summary>
        /// Returns the room's tenants keyed by tenant id, or null when the room has never had
        /// look-house tenants.
        /// </summary>
        public Dictionary<int, TenantData> GetLookHouseTenant(int roomId)
        {
            LookHouseTenants.TryGetValue(roomId, out Dictionary<int, TenantData> ts);
            return ts;
        }

        /// <summary>
        /// Chooses one TenantConfig per free bed by weighted lottery. create selects the spawn
        /// tables, and false selects the refresh tables. poss is replaced, through ref, with the
        /// free-bed positions of the room, and tcs receives one config for each position in the
        /// same order.
        /// </summary>
        private void RandomTenants(Room r, RoomData data, ref List<Vector3> poss, List<TenantConfig> tcs, bool create)
        {
            RoomDataManager.Instance.SetCurRoomData(r, data);
            //---获取数据
            poss = RoomDataManager.Instance.CurRoomData.GetFreeBedCountRandomPosition();
            var ccd = ConfigManager.Instance.Get<CityBuildingConfig>(data.roomId);
            int percentSum;
            List<int> percents;
            List<int> ids;
            if (create)
            {
                percentSum = ccd.PercentSum;
                percents = ccd.TenantSpawnPercents;
                ids = ccd.LookHouseTenants;
            }
            else
            {
                percentSum = ccd.ADPercentSum;
                percents = ccd.ADRefreshPercents;
                ids = ccd.ADRefreshTenants;
            }

            // A 100-slot lottery table: each id fills a share of slots in proportion to its
            // weight, and one slot is drawn per bed.
            var rands = new int[100];
            var randCount = 0;
            for (int i = 0; i < percents.Count; i++)
            {
                //---把百分比分配到100的array中
                var per = (int)((percents[i] / (float)percentSum) * 100);

                var end = randCount + per;
                for (int j = randCount; j < end; j++)
                {
                    rands[j] = ids[i];
                }
                randCount += per;
            }

            var tmp = 0;
            //---把剩下的给最大的id
            for (int i = rands.Length - 1; i >= 0; i--)
            {
                if (rands[i] == 0)
                {
                    if (tmp >= ids.Count)
                    {
                        tmp = ids.Count - 1;
                    }
                    rands[i] = ids[tmp];
                    tmp++;
                }
            }

            for (int i = 0; i < poss.Count; i++)
            {
                // Integer Range excludes 100, so every slot from 0 to 99 can be drawn with equal
                // chance.
                var index = UnityEngine.Random.Range(0, rands.Length); //---随机取一个
                var id = rands[index];

                TenantConfig tconfig = ConfigManager.Instance.Get<TenantConfig>(id);
                tcs.Add(tconfig);
            }
        }

        /// <summary>
        /// 随机出租租户
        /// </summary>
        /// <param name="r"></param>
        /// <param name="data"></param>
        /// <param name="poss"></param>
        /// <param name="tcs"></param>
        private void CreateRandomLookHouseTenants(Room r, RoomData data, ref List<Vector3> poss, List<TenantConfig> tcs)
        {
            RandomTenants(r, data, ref poss, tcs, true);
        }

        /// <summary>
        /// 创建出租租客
        /// </summary>
        /// <param name="r"></param>
        /// <param name="data"></param>
        public void CreateRandomLookHouseTenants(Room r, RoomData data)
        {
            DeleteMyTenantView();
            var creatTn = false;
            var dic = GetLookHouseTenant(data.roomId);
            if (dic == null || dic.Count == 0)
            {
                creatTn = true;
            }
            else if (dic.Count != RoomDataManager.Instance.CurRoomData.GetFreeBedCount())
            {
                creatTn = true;
            }

            if (creatTn)
            {
                var poss = new List<Vector3>();
                var tcs = new List<TenantConfig>();
                CreateRandomLookHouseTenants(r, data, ref poss, tcs);
                // The stored data is dropped before new tenants are added, so the room's count
                // reflects only the new roll. The null-conditional covers rooms that had no
                // dictionary yet.
                dic?.Clear();
                for (int i = 0; i < poss.Count; i++)
                {
                    TenantConfig tconfig = tcs[i];
                    // CurRoomData was set to this room inside RandomTenants, so its Id is the
                    // house the tenants belong to.
                    CreateLookHouseTenant(tconfig, RoomDataManager.Instance.CurRoomData.Id, poss[i]);
                }
            }
            else
            {
                // Only views are rebuilt here; the tenants' rolled attributes and positions stay
                // as they were.
                foreach (var iter in dic)
                {
                    CreateTenantView(iter.Value, iter.Value.Position);
                }
            }
        }

        //------------刷新店铺出租的租客--------
        private void ReflashRandomLookHouseTenants(Room r, RoomData data, ref List<Vector3> poss, List<TenantConfig> tcs)
        {
            RandomTenants(r, data, ref poss, tcs, false);
        }

        /// <summary>
        /// Removes the room's current look-house tenants and then schedules a new roll from the
        /// refresh tables. Clearing happens before the running-task check, so it takes place even
        /// when the refresh is rejected.
        /// </summary>
        public void ReflashLookHouseTenants(Room r, RoomData data)
        {
            DeleteMyTenantView();
            ClearLookHouseTenants(data.roomId);

            if (m_task != null && m_task.Running)
            {
                Debug.LogWarning("TenantDataManager.ReflashLookHouseTenants 不能频繁的刷新租客，请稍等一会");
            }
            else
            {
                m_task = new Task("ReflashLookHouseTenants", TaskCreateLookHouseTenant(r, data), true);
            }
        }

        private IEnumerator TaskCreateLookHouseTenant(Room r, RoomData data)
        {
            // The new tenants are rolled and shown only after a quarter-second delay, and the
            // running task blocks other refreshes during that time.
            yield return new WaitForSeconds(0.25f);
            var poss = new List<Vector3>();
            var tcs = new List<TenantConfig>();
            ReflashRandomLookHouseTenants(r, data, ref poss, tcs);
            for (int i = 0; i < poss.Count; i++)
            {
                var tconfig = tcs[i];
                CreateLookHouseTenant(tconfig, RoomDataManager.Instance.CurRoomData.Id, poss[i]);
            }

            // Listeners are told only after every new tenant has been created.
            SignalManager.Instance.ReflashLookHouseTenantComplete.Dispatch();
        }

        //-------------------------------出租租户任务租客----------------
        //------------------------------我拥有的租户-----------------------

        public TenantData GetMyHouseTenant(int id)
        {
            MyTenants.TryGetValue(id, out TenantData data);
            return data;
        }

        private void AddMyTenant(TenantData data)
        {
            // Throws if the id is already owned. The count signal carries the new total of owned
            // tenants.
            MyTenants.Add(data.Id, data);

            SignalManager.Instance.MyTenantCount.Dispatch(MyTenants.Count);
        }

        private void RemoveMyTenant(int id)
        {
            // Dropping the data and its view together keeps ViewTenants a subset of MyTenants.
            MyTenants.Remove(id);
            RemoveMyTenantView(id);
            SignalManager.Instance.MyTenantCount.Dispatch(MyTenants.Count);
        }

        /// <summary>
        /// Turns each server TenantInfo into a TenantData with a fresh local id. The server's own
        /// tenant id selects only the config.
        /// </summary>
        private void CreateMyTenants(S2CTenants tenants)
        {
            for (int i = 0; i < tenants.tenantInfos.Count; i++)
            {
                TenantInfo info = tenants.tenantInfos[i];
                TenantData data = new TenantData();
                data.Id = m_id;
                data.ConfigData = ConfigManager.Instance.Get<TenantConfig>(info.tenantId);
                data.BedId = info.position;
                data.HouseId = info.houseId;
                data.RoomId = data.HouseId;
                // The server sends fixed-point values scaled by 1000; for example, 1500 becomes a
                // markup of 1.5.
                data.RentMarkUp = (float)info.rentMarkUp / 1000;
                // attributeKeys and attributeVals are parallel lists: the key at index j names the
                // attribute whose value is at index j. Keys 1 to 7 map to technology,
                // entertainment, natural, art, sport, wealth and satisfaction, and any other key
                // is ignored.
                for (int j = 0; j < tenants.attributeKeys.Count; j++)
                {
                    var key = tenants.attributeKeys[j];
                    if (key == 7)
                    {
                        data.SatisfactionInit = (float)info.attributeVals[j] / 1000;
                    }
                    else if (key == 1)
                    {
                        data.TechnologyInit = info.attributeVals[j] / 1000;
                    }
                    else if (key == 2)
                    {
                        data.EntertainmentInit = info.attributeVals[j] / 1000;
                    }
                    else if (key == 3)
                    {
                        data.NaturalInit = info.attributeVals[j] / 1000;
                    }
                    else if (key == 4)
                    {
                        data.ArtInit = info.attributeVals[j] / 1000;
                    }
                    else if (key == 5)
                    {
                        data.SportInit = info.attributeVals[j] / 1000;
                    }
                    else if (key == 6)
                    {
                        data.WealthInit = info.attributeVals[j] / 1000;
                    }
                }

                m_id++;
                AddMyTenant(data);
            }
        }

        /// <summary>
        /// Shows only owned tenants whose house is the current room, each at a random navigable
        /// point. ViewTenants.Add throws if a tenant is already shown, so DeleteMyTenantView must
        /// run between two calls.
        /// </summary>
        public void CreateMyTenantView()
        {
            var count = 0;
            foreach (var iter in MyTenants)
            {
                TenantData data = iter.Value;
                if (data.HouseId == RoomDataManager.Instance.CurRoomData.Id)
                {
                    Vector3 pos = RoomDataManager.Instance.CurRoomData.GetNavRandomPoint();
                    CreateTenantView(data, pos);
                    // The behaviour table is set after CreateTenantView, using the interval last
                    // seen by UpdateTenant.
                    data.AIBehaviours = GetCurAIBehaviours(m_tInterval);
                    count++;
                    ViewTenants.Add(data.Id, data);
                }
            }
        }

        /// <summary>
        /// Removes the entities of every shown owned tenant. Their data stays in MyTenants, so the
        /// tenants can be shown again.
        /// </summary>
        public void DeleteMyTenantView()
        {
            foreach (var iter in ViewTenants)
            {
                TenantData data = iter.Value;
                data.E.Remove();
            }

            ViewTenants.Clear();
        }

        private void RemoveMyTenantView(int id)
        {
            ViewTenants.TryGetValue(id, out TenantData data);
            if (data != null)
            {
                data.E.Remove();
                ViewTenants.Remove(id);
            }
        }

        /// <summary>
        /// Counts owned tenants in one house with a full scan of MyTenants; it returns 0 for a
        /// house with none.
        /// </summary>
        public int GetTenantCount(int houseId)
        {
            var count = 0;
            foreach (var iter in MyTenants)
            {
                TenantData data = iter.Value;
                if (houseId == data.HouseId)
                {
                    count++;
                }
            }

            return count;
        }

        public List<TenantData> GetTenantDatas(int houseId)
        {
            List<TenantData> tenants = new List<TenantData>();
            foreach (var iter in MyTenants)
            {
                TenantData data = iter.Value;
                if (data.HouseId == houseId)
                {
                    tenants.Add(data);
                }
            }

            return tenants;
        }

        /// <summary>
        /// Moves the focus marker to one tenant, looked up in the pool chosen by areaType. The
        /// previously focused id is looked up in that same pool. If the target is not found,
        /// nothing changes, including the remembered id.
        /// </summary>
        public void ShowFoucs(int roomId, int tenantId, TenantAreaType areaType)
        {
            TenantData data = null;
            TenantData preview = null;
            if (areaType == TenantAreaType.LookHouseTenant)
            {
                data = GetLookHouseTenant(roomId, tenantId);
                preview = GetLookHouseTenant(roomId, m_preivewFoucsId);
            }
            else if (areaType == TenantAreaType.RentedHouseTenant)
            {
                data = GetMyHouseTenant(tenantId);
                preview = GetMyHouseTenant(m_preivewFoucsId);
            }

            if (data == null)
            {
                return;
            }

            if (preview != null)
            {
                preview.ShowFoucs = false;
            }
            data.ShowFoucs = true;
            m_preivewFoucsId = tenantId;
        }

        /// <summary>
        /// Sets the room as current and then shows or hides its owned tenants, so
        /// CreateMyTenantView filters by the right house.
        /// </summary>
        private void OnHousetopChange(Room r, RoomData data, bool open)
        {
            RoomDataManager.Instance.SetCurRoomData(r, data);
            if (open)
            {
                CreateMyTenantView();
            }
            else
            {
                DeleteMyTenantView();
            }
        }

        private void ResponseTenantsCallback(cocosocket4unity.ByteBuf msg)
        {
            var tenants = ProtoUtil.Decode<S2CTenants>(msg);
            Debug.Log("TenantDataManager.S2CTenantsCallback ");
            CreateMyTenants(tenants);
        }

        //-------------------------------请求 append---------------
        /// <summary>
        /// 报添加租户
        /// </summary>
        /// <param name="data"></param>
        public void RequestAddTenant(TenantData data)
        {
            // A free bed is taken from the current room, so the current room must be the tenant's
            // house when this runs.
            data.BedId = RoomDataManager.Instance.CurRoomData.GetFreeBed();

            var info = new TenantInfo();
            info.tenantId = data.ConfigData.TypeId;
            info.houseId = data.HouseId;
            info.position = data.BedId;
            // Values are sent as fixed point scaled by 1000; for example, a markup of 1.25 becomes
            // 1250. Attributes go without keys, in the order satisfaction, wealth, sport, art,
            // natural, entertainment, technology.
            info.rentMarkUp = (int)(data.RentMarkUp * 1000);

            //---attribute
            info.attributeVals.Add((int)(data.SatisfactionInit * 1000));
            info.attributeVals.Add(data.WealthInit * 1000);
            info.attributeVals.Add(data.SportInit * 1000);
            info.attributeVals.Add(data.ArtInit * 1000);
            info.attributeVals.Add(data.NaturalInit * 1000);
            info.attributeVals.Add(data.EntertainmentInit * 1000);
            info.attributeVals.Add(data.TechnologyInit * 1000);

            var t = new C2STenantDeal();
            t.tenantInfo = info;
            NetManager.Instance.Send(Game.BUILD_TENANT_DEAL, 0, t);

            // The same TenantData moves from the look-house pool to MyTenants.
            // RemoveLookHouseTenant then deletes its look-house entity, so the tenant is no longer
            // displayed until an owned view is created.
            AddMyTenant(data);
            RemoveLookHouseTenant(data.RoomId, data.Id);

            // Rent is recalculated after MyTenants has gained the tenant, and the bed is marked as
            // rented in the current room.
            HouseDataManager.Instance.CalculateOnlineRent();
            RoomDataManager.Instance.CurRoomData.RentBed(data.HouseId, data.ConfigData.TypeId, data.BedId);
            SignalManager.Instance.AddMyTenant.Dispatch(data);
            Debug.Log("TenantDataManage.RequestAddTenant tenantId " + info.tenantId + " houseId " + info.houseId + " bedId " + info.position);
        }

        public void RequestDelTenant(TenantData data)
        {
            var t = new C2STenantTerminate();
            t.tenantId = data.ConfigData.TypeId;
            t.houseId = data.HouseId;
            t.position = data.BedId;
            NetManager.Instance.Send(Game.BUILD_TENANT_TERMINATE, 0, t);

            // The bed is released through the tenant's own house data, not the current room, so a
            // tenant can be terminated from any room.
            RoomDataManager.Instance.GetMyRoomData(data.HouseId).UnRentBed(data.HouseId, data.BedId);
            RemoveMyTenant(data.Id);
            SignalManager.Instance.DelMyTenant.Dispatch(data);
            Debug.Log("TenantDataManage.RequestDelTenant tenantId " + t.tenantId + " houseId " + t.houseId + " bedId " + t.position);
        }

        /// <summary>
        /// Sends one batch that reports the listed tenants' houses, beds, markups and attributes.
        /// Local pools and views are left unchanged.
        /// </summary>
        public void RequestResetTenantBed(List<TenantData> datas)
        {
            var c = new C2SResetTenant();
            for (int i = 0; i < datas.Count; i++)
            {
                var data = datas[i];
                var info = new TenantInfo();
                info.tenantId = data.ConfigData.TypeId;
                info.houseId = data.HouseId;
                info.position = data.BedId;
                info.rentMarkUp = (int)(data.RentMarkUp * 1000);

                //---attribute
                info.attributeVals.Add((int)(data.SatisfactionInit * 1000));
                info.attributeVals.Add(data.WealthInit * 1000);
                info.attributeVals.Add(data.SportInit * 1000);
                info.attributeVals.Add(data.ArtInit * 1000);
                info.attributeVals.Add(data.NaturalInit * 1000);
                info.attributeVals.Add(data.EntertainmentInit * 1000);
                info.attributeVals.Add(data.TechnologyInit * 1000);

                c.tenantInfos.Add(info);
                Debug.Log("TenantDataManage.RequestResetTenantBed tenantId " + info.tenantId + " houseId " + info.houseId + " bedId " + info.position + " rentMarUp " + info.rentMarkUp);
            }
            NetManager.Instance.Send(Game.BUILD_RESET_TENANT, 0, c);
        }
    }
}
