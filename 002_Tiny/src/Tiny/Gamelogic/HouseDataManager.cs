/*
 * Keeps the player's owned houses and accrues their rent over time. InitData registers
 * ResponsUnlockedHouseCallback, which sets the per-player rent file path and fills MyHouses from
 * the server's list; that path must be set before any file read or write here. Once
 * m_startCalculate is on, UpdateHouse drives two timers. Each rent cycle recomputes every house's
 * per-cycle rent from its tenants, adds one cycle capped at StorageLimit, writes the totals to the
 * JSON file and dispatches RentUnitComplete. Every save interval, a save request of all totals is
 * built. Collecting rent holds a single-house lock from request until response.
 */
using System.Collections.Generic;
using ProtoVO;
using Tiny.Config;
using Tiny.Network;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using cocosocket4unity;
using System.IO;
using Newtonsoft.Json;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 房屋数据管理类
    /// </summary>
    public class HouseDataManager : Singleton<HouseDataManager>
    {
        /// <summary>
        /// 所有房屋数据
        /// </summary>
        public readonly Dictionary<int, HouseData> HouseDatas = new Dictionary<int, HouseData>();
        /// <summary>
        /// 我拥有的房屋
        /// </summary>
        public readonly Dictionary<int, HouseData> MyHouses = new Dictionary<int, HouseData>();

        /// <summary>
        /// One rent cycle, in the same units as the deltatime given to UpdateHouse;
        /// CalculateOfflineRent divides offline time by the same InitConfig value.
        /// </summary>
        private float m_rentInterval = InitConfig.player_init_cycle;//计算在线主客租金间隔
        private float m_rentSaveInterval = 60f * 2f;//离线房租保存间隔
        private bool m_startCalculate = false;//开始计算租金
        private float m_rentIntervalCouter;
        private float m_rentSaveIntervalCounter;

        private List<LocalHouseRent> m_localHouseRents = new List<LocalHouseRent>();
        /// <summary>
        /// Stays empty until the unlocked-house response builds it as
        /// houseRent&lt;PlayerId&gt;.json under persistentDataPath/House.
        /// </summary>
        private string m_houseRentFileName = "";
        public int RentUnitSum;
        /// <summary>
        /// Id of the house whose collection is awaiting a server answer; -1 means none is pending,
        /// which is what CanCollectRent reports.
        /// </summary>
        private int m_curCollectRentHouseId=-1;
        public bool CanCollectRent
        {
            get { return m_curCollectRentHouseId == -1; }
        }

        /// <summary>
        /// Extra rent fraction for the ad bonus. CalculateOnlineRentUnit reads it on every cycle,
        /// so a change takes effect from the next cycle.
        /// </summary>
        private float m_lookADPercent;
        public float LookADPercent
        {
            get { return m_lookADPercent; }
            set { m_lookADPercent = value; }
        }

        #region 初始化数据
        public void InitData()
        {
            NetManager.Instance.AddMsgEvent(Game.BUILD_UNLOCKED_HOUSE, ResponsUnlockedHouseCallback);
        }
        /// <summary>
        /// 释放Data
        /// </summary>
        public void Dispose()
        {
            HouseDatas.Clear();
            MyHouses.Clear();
            m_startCalculate = false;
        }

        /// <summary>
        /// MyHouses.Add throws on a duplicate Id, so each house id can be added once until Dispose
        /// clears the table. Every add or remove dispatches the new count.
        /// </summary>
        private void AddMyHouse(HouseData hd)
        {
            MyHouses.Add(hd.Id, hd);
            Singleton<SignalManager>.Instance.MyHouseCount.Dispatch(MyHouses.Count);
        }
        private void RemoveMyHouse(HouseData hd)
        {
            MyHouses.Remove(hd.Id);
            Singleton<SignalManager>.Instance.MyHouseCount.Dispatch(MyHouses.Count);
        }
        #endregion

        #region 获取本地数据
        /// <summary>
        /// When the local file has entries, restores accumulated rent from it, skipping houses that
        /// are not owned, then starts the timers and builds a save request. With no usable file it
        /// goes to RequestHouseRent, and on that path ResponseHouseRent is what starts the timers.
        /// The collect lock is cleared on both paths.
        /// </summary>
        private void LoginComplete()
        {
            var localHouseRents = GetLocalHouseRent();
            if (localHouseRents != null)
            {
                for (int i = 0; i < localHouseRents.Count; i++)
                {
                    LocalHouseRent lhd = localHouseRents[i];
                    var hd = GetMyHouse(lhd.Id);
                    if (hd != null)
                    {
                        hd.RentSum = lhd.RentSum;
                    }
                }
                m_startCalculate = true;
                RequestSaveRent();
            }
            else
            {
                RequestHouseRent();
            }
            EnableCollectRent();
        }
        #endregion

        public void EnableCollectRent()
        {
            m_curCollectRentHouseId = -1;
            Debug.Log("HouseDataManager.EnableCollectRent " + m_curCollectRentHouseId);
        }

        #region 初始化房子数据
        /// <summary>
        /// Builds one HouseData per id in ownHouses through CreateMyHouse, which uses the id both
        /// as the house Id and as the CityBuildingConfig key.
        /// </summary>
        private void CreateMyHouses(S2CUnlockedHouse houseInfo)
        {
            for (int i = 0; i < houseInfo.ownHouses.Count; i++)
            {
                int id = houseInfo.ownHouses[i];
                HouseData hd = new HouseData();
                CreateMyHouse(id);
            }
        }

        private void CreateMyHouse(int configId)
        {
            HouseData hd = new HouseData();
            hd.Id = configId;
            hd.ConfigData = ConfigManager.Instance.Get<CityBuildingConfig>(configId);
            AddMyHouse(hd);
        }

        /// <summary>
        /// Returns null when the house is not owned.
        /// </summary>
        public HouseData GetMyHouse(int id)
        {
            HouseData MyHouses;
            this.MyHouses.TryGetValue(id, out MyHouses);
            return MyHouses;
        }
        #endregion

        #region 更新租金
        /// <summary>
        /// Takes the frame or tick time; both timers do nothing until m_startCalculate is set.
        /// </summary>
        public void UpdateHouse(float deltatime)
        {
            CalculateOnlineRent(deltatime);
            SaveOnlineRent(deltatime);
        }

        /// <summary>
        /// For each owned house, totals the Rent of tenants whose HouseId matches and divides by
        /// InitConfig.formula_par41 to get a per-cycle base. It then applies the ad percent and the
        /// rent-collection technology buff, where y scales and x adds. Example: tenant rents 100,
        /// divisor 10, LookADPercent 0.5 and buff (2, 0.1) give base 10, RentUnit (int)(10 * 1.6 +
        /// 2) = 18 and RentAdUnit (int)(10 * 0.5) = 5. The casts truncate toward zero.
        /// </summary>
        private void CalculateOnlineRentUnit()
        {
            int rentUnitSum = 0;
            foreach (var hdKV in MyHouses)
            {
                HouseData hd = hdKV.Value;
                float rentSum = 0;
                foreach (var tdKV in TenantDataManager.Instance.MyTenants)
                {
                    TenantData td = tdKV.Value;
                    if (td.HouseId == hd.Id)
                    {
                        rentSum += td.Rent;
                    }
                }
                float rentBase = rentSum / InitConfig.formula_par41;
                var buff = Tiny.Utility.MonoSingleton<UIManager>.Instance.Get<TechnologyContext>().GetBuffValue(BuffTarget.CollectVegetables, BuffEffectType.RENT_COLLECTION, -1);
                float rentAD = rentBase * (1f + LookADPercent + buff.y) + buff.x;
                hd.RentUnit = (int)rentAD;
                hd.RentAdUnit = (int)(rentBase * LookADPercent);
                rentUnitSum += hd.RentUnit;
                // RentUnitSum ends up as the sum of RentUnit over all owned houses; it keeps its
                // old value when none are owned.
                RentUnitSum = rentUnitSum;
            }
        }

        //计算在线租金
        private void CalculateOnlineRentUnits(int count)
        {
            m_localHouseRents.Clear();
            foreach (var hdKV in MyHouses)
            {
                HouseData hd = hdKV.Value;
                // Adds count cycles of rent and of ad bonus, each capped at the house's
                // StorageLimit. For example, RentSum 95 with RentUnit 18 and limit 100 ends at
                // 100, not 113.
                hd.RentSum += hd.RentUnit * count;
                if (hd.RentSum > hd.ConfigData.StorageLimit) { hd.RentSum = hd.ConfigData.StorageLimit; }
                
                hd.RentAdSum += hd.RentAdUnit * count;
                if (hd.RentAdSum > hd.ConfigData.StorageLimit) { hd.RentAdSum = hd.ConfigData.StorageLimit; }
            }
        }

        //计算在线租金并保存到文件里
        private void CalculateOnlineRentToFile()
        {
            // Only Id and RentSum are written; RentAdSum, RentUnit and OfflineRentSum are not kept
            // in the file. The whole file is replaced each time.
            m_localHouseRents.Clear();
            foreach (var hdKV in MyHouses)
            {
                HouseData hd = hdKV.Value;
                LocalHouseRent lhd = new LocalHouseRent();
                lhd.Id = hd.Id;
                lhd.RentSum = hd.RentSum;
                m_localHouseRents.Add(lhd);
            }
            JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
            jsonSerializerSettings.TypeNameHandling = TypeNameHandling.All;
            string aJson = JsonConvert.SerializeObject(m_localHouseRents, jsonSerializerSettings);
            // Overwrites the file synchronously on every rent cycle and after each successful
            // collection; an I/O exception here propagates to the caller.
            System.IO.File.WriteAllText(m_houseRentFileName, aJson);
        }

        //计算在线租金
        private void CalculateOnlineRent(float deltatime)
        {
            // The counter accrues only while calculation is on and at least one house is owned. It
            // resets to 0 rather than keeping the overshoot, so a long frame still yields only one
            // cycle.
            if (m_startCalculate && MyHouses.Count > 0)
            {
                m_rentIntervalCouter += deltatime;
                if (m_rentIntervalCouter >= m_rentInterval)
                {
                    m_rentIntervalCouter = 0;
                    CalculateOnlineRent();
                }
            }
        }
        /// <summary>
        /// Order matters: per-cycle units are recomputed from current tenants first, then one cycle
        /// is added to each total, then totals are written to file before listeners are signalled.
        /// </summary>
        public void CalculateOnlineRent()
        {
            CalculateOnlineRentUnit();
            CalculateOnlineRentUnits(1);
            CalculateOnlineRentToFile();
            Singleton<SignalManager>.Instance.RentUnitComplete.Dispatch();
        }

        //计算离线租金
        private void CalculateOfflineRentUnits(int count)
        {
            m_localHouseRents.Clear();
            // Offline sums are zeroed first so OfflineRentSum reflects only this offline period,
            // while RentSum and RentAdSum keep growing from their current values.
            foreach (var hdKV in MyHouses)
            {
                HouseData hd = hdKV.Value;
                hd.OfflineRentSum = 0;
            }
            foreach (var hdKV in MyHouses)
            {
                HouseData hd = hdKV.Value;
                // Each house's offline share is capped separately at its StorageLimit before being
                // summed by the caller.
                hd.OfflineRentSum += hd.RentUnit * count;
                if (hd.OfflineRentSum > hd.ConfigData.StorageLimit) { hd.OfflineRentSum = hd.ConfigData.StorageLimit; }
                
                hd.RentSum += hd.RentUnit * count;
                if (hd.RentSum > hd.ConfigData.StorageLimit) { hd.RentSum = hd.ConfigData.StorageLimit; }
                
                hd.RentAdSum += hd.RentAdUnit * count;
                if (hd.RentAdSum > hd.ConfigData.StorageLimit) { hd.RentAdSum = hd.ConfigData.StorageLimit; }
            }
        }

        //计算离线租金
        public void CalculateOfflineRent(int offlineTime)
        {
            // Offline time becomes whole cycles: 250 with a cycle of 60 gives 4, and the leftover
            // 10 is dropped. Units are recomputed from current tenants before the cycles are
            // added.
            Debug.Log("HouseDataManager.CalculateOfflineRent 离线 " + offlineTime);
            //如果是新手角色则不计算
            if (Singleton<GameData>.Instance.NewRole)
                return;
            //除以间隔
            int times = (int)(offlineTime / InitConfig.player_init_cycle);
            int rentSum = 0;
            CalculateOnlineRentUnit();
            CalculateOfflineRentUnits(times);
            foreach (var hdKV in MyHouses)
            {
                HouseData hd = hdKV.Value;
                rentSum += hd.OfflineRentSum;
            }
            // Stores the total of all houses' OfflineRentSum for ShowOfflineRentTips.
            Singleton<GameData>.Instance.HouseOfflineRentSum = rentSum;
            Debug.Log("HouseDataManager.CalculateOfflineRent offlineTime " + offlineTime + " times " + times + " rentSum " + rentSum);
        }

        /// <summary>
        /// 显示离线租金值
        /// </summary>
        public void ShowOfflineRentTips()
        {
            // The popup appears only when the stored offline total reaches
            // player_OfflineRewardLimit.
            if (Singleton<GameData>.Instance.HouseOfflineRentSum >= InitConfig.player_OfflineRewardLimit)
            {
                MonoSingleton<AdManager>.Instance.ShowOfflineEarningsPopupBox(Singleton<GameData>.Instance.HouseOfflineRentSum);
            }
        }

        //保存离线租金
        private void SaveOnlineRent(float deltatime)
        {
            // Unlike the rent timer, this counter advances even with no owned houses;
            // RequestSaveRent itself does nothing in that case.
            if (m_startCalculate)
            {
                m_rentSaveIntervalCounter += deltatime;
                if (m_rentSaveIntervalCounter >= m_rentSaveInterval)
                {
                    m_rentSaveIntervalCounter = 0;
                    RequestSaveRent();
                }
            }
        }

        //获取本地文件的离线租金
        public List<LocalHouseRent> GetLocalHouseRent()
        {
            // Returns null for a missing file, a JSON null or an empty list, so callers only need
            // to test for null. Malformed JSON or a read error throws.
            if (!File.Exists(m_houseRentFileName))
            {
                return null;
            }
            var jsonText = File.ReadAllText(m_houseRentFileName);
            JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
            jsonSerializerSettings.TypeNameHandling = TypeNameHandling.None;
            List<LocalHouseRent> treeDictionaryData = JsonConvert.DeserializeObject<List<LocalHouseRent>>(jsonText, jsonSerializerSettings);
            if (treeDictionaryData == null)
            {
                return null;
            }
            if (treeDictionaryData.Count == 0)
            {
                return null;
            }
            return treeDictionaryData;
        }

        #endregion

        #region 房屋加成
        /// <summary>
        /// Each of these getters reads one total from BuildModel's attribute record for roomId,
        /// fetching the record anew on every call.
        /// </summary>
        public float GetRoomGoodsTechonlogySum(int roomId)
        {
            return MonoSingleton<BuildModel>.Instance.GetAttribute(roomId).totalTechnology;
        }
        public float GetRoomGoodsEntertainmentSum(int roomId)
        {
            return MonoSingleton<BuildModel>.Instance.GetAttribute(roomId).totalEntertainment;
        }
        public float GetRoomGoodsNaturalSum(int roomId)
        {
            return MonoSingleton<BuildModel>.Instance.GetAttribute(roomId).totalNatural;
        }
        public float GetRoomGoodsArtSum(int roomId)
        {
            return MonoSingleton<BuildModel>.Instance.GetAttribute(roomId).totalArt;
        }
        public float GetRoomGoodsSportSum(int roomId)
        {
            return MonoSingleton<BuildModel>.Instance.GetAttribute(roomId).totalSport;
        }

        public float GetRoomGoodsComfort(int roomId)
        {
            return MonoSingleton<BuildModel>.Instance.GetAttribute(roomId).totalComfort;
        }
        #endregion

        #region 请求

        #region 解析和请求解锁房子
        /// <summary>
        /// Must run before any rent file access. It creates the House folder if needed and fixes
        /// the file name from the current PlayerId, then adds the listed houses and signals
        /// houseListUpdate.
        /// </summary>
        private void ResponsUnlockedHouseCallback(ByteBuf msg)
        {
            S2CUnlockedHouse houseInfo = ProtoUtil.Decode<S2CUnlockedHouse>(msg);

            string folder = Application.persistentDataPath + "/House";
            if (!System.IO.Directory.Exists(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }
            m_houseRentFileName = folder + "/houseRent" + Singleton<GameData>.Instance.PlayerId.ToString() + ".json";

            CreateMyHouses(houseInfo);
            Debug.Log("HouseDataManager.S2CUnlockedHouseCallback ");
            Singleton<SignalManager>.Instance.houseListUpdate.Dispatch();
        }
        #endregion

        #region 请求买一套房子
        public void RequestBuyHouse(int houseId)
        {
        }
        #endregion

        #region 请求收房租
        /// <summary>
        /// Returns early while another collection is pending or the house has no rent. Otherwise it
        /// fills a C2SCollectRent with the whole RentSum and takes the lock by storing houseId,
        /// which only ResponseTakedRent or EnableCollectRent release.
        /// </summary>
        public void RequestTakedRent(int houseId)
        {
            if (m_curCollectRentHouseId != -1)
                return;
            HouseData hd = GetMyHouse(houseId);
            if (hd.RentSum <= 0)
                return;
            C2SCollectRent cjr = new C2SCollectRent();
            cjr.allRent = hd.RentSum;
            cjr.housrId = houseId;
            m_curCollectRentHouseId = houseId;
            Debug.Log("HouseDataManage.RequestTakedRent houseId " + houseId + " rent " + cjr.allRent);
        }
        /// <summary>
        /// 应答收房租
        /// </summary>
        public void ResponseTakedRent(ByteBuf msg)
        {
            // On success, the pending house's rent and ad totals are cleared, then the file is
            // rewritten and a save request built. The lock is released whether or not the server
            // accepted.
            S2CCollectRent sjr = ProtoUtil.Decode<S2CCollectRent>(msg);
            if (sjr.success)
            {
                HouseData hd = GetMyHouse(m_curCollectRentHouseId);
                hd.RentSum = 0;
                hd.RentAdSum = 0;
                CalculateOnlineRentToFile();
                RequestSaveRent();
            }
            EnableCollectRent();
            Debug.Log("HouseDataManage.ResponseTakedRent houseId " + m_curCollectRentHouseId + " rent " + sjr.success);
        }
        #endregion

        #region 定时获取房租
        /// <summary>
        /// 请求定时押金
        /// </summary>
        private void RequestHouseRent()
        {
            C2SAllTimedRent cgr = new C2SAllTimedRent();
            Debug.Log("HouseDataManage.RequestHouseRent startCalculate " + m_startCalculate.ToString());
        }
        /// <summary>
        /// 应答定时获取押金
        /// </summary>
        private void ResponseHouseRent(ByteBuf msg)
        {
            // Writes each server total into the matching owned house, then starts the rent timers.
            // The MyHouses indexer throws if the server names a house that is not owned.
            S2CAllTimedRent sgr = ProtoUtil.Decode<S2CAllTimedRent>(msg);
            for (int i = 0; i < sgr.houseRents.Count; i++)
            {
                var houseRent = sgr.houseRents[i];
                MyHouses[houseRent.houseId].RentSum = houseRent.accumulativeRent;
            }
            m_startCalculate = true;
            Debug.Log("HouseDataManage.RequestHouseRent startCalculate " + m_startCalculate.ToString());
        }
        #endregion

        #region 定时保存房租
        /// <summary>
        /// 请求定时保存房租
        /// </summary>
        private void RequestSaveRent()
        {
            // Builds one HouseRent per owned house carrying RentSum, RentUnit and the config
            // TypeId as the house id. The string collects the same values only for the log line.
            if (MyHouses.Count > 0)
            {
                string rents = "";
                C2STimedRentSave cdr = new C2STimedRentSave();
                foreach (var hdKV in MyHouses)
                {
                    HouseData hd = hdKV.Value;
                    HouseRent houseRent = new HouseRent();
                    houseRent.accumulativeRent = hd.RentSum;
                    houseRent.houseId = hd.ConfigData.TypeId;
                    houseRent.rentUnit = hd.RentUnit;
                    cdr.houseRents.Add(houseRent);
                    rents += "housrId " + houseRent.houseId + " rent " + houseRent.accumulativeRent + " rentUnit " + houseRent.rentUnit; 
                }
                Debug.Log("HouseDataManage.RequestSaveRent " + rents);
            }
        }

        #endregion

        
        #endregion
    }
}
