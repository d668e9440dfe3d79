/*
 * Keeps one MyRoomData per room in BuildModel, tracks the room currently shown, and reconciles
 * tenants with beds. InitData builds or refreshes all rooms and marks each tenant's bed with the
 * tenant's config TypeId before setting IsInit. SetCurRoomData refreshes one room, makes it
 * current and binds its view. ResetTenantBed frees every bed in a room and hands the beds out
 * again at random.
 */
using System.Collections.Generic;
using Tiny.Config;
using Tiny.Utility;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class RoomDataManager : Singleton<RoomDataManager>
    {
        public readonly Dictionary<int, MyRoomData> MyDatas = new Dictionary<int, MyRoomData>();
        public MyRoomData CurRoomData { get; set; }
        public bool IsInit = false;

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            UpdateData();
            foreach (var kv in MyDatas)
            {
                MyRoomData roomData = kv.Value;
                var tvs = Tiny.Gamelogic.TenantDataManager.Instance.MyTenants;
                foreach (var tvKV in tvs)
                {
                    var td = tvKV.Value;
                    if (roomData.Id == td.RoomId)
                    {
                        var goodsData = roomData.GetGoods(td.BedId);
                        //床已卖掉的租客在离开装修时重新分床
                        if (goodsData != null)
                            goodsData.RentedTenantId = td.ConfigData.TypeId;
                    }
                }
            }
            IsInit = true;
        }
        public void UpdateData()
        {
            // Walks a copy of BuildModel's room ids. Rooms are added or refreshed here but never
            // removed, and Dispose keeps them too.
            List<int> keyList = new List<int>(MonoSingleton<BuildModel>.Instance.RoomDic.Keys);
            for (int i = 0; i < keyList.Count; i++)
            {
                var roomId = keyList[i];
                if (!MyDatas.ContainsKey(roomId))
                {
                    MyRoomData roomData = new MyRoomData(roomId);
                    MyDatas.Add(roomId, roomData);
                }
                else
                {
                    MyDatas[roomId].UpdateData();
                }
            }
        }

        /// <summary>
        /// Uses the same add-or-refresh rule as UpdateData, for a single room.
        /// </summary>
        public void UpdateRoomData(RoomData roomData)
        {
            if (!MyDatas.ContainsKey(roomData.roomId))
            {
                MyRoomData room = new MyRoomData(roomData.roomId);
                MyDatas.Add(roomData.roomId, room);
            }
            else
            {
                MyDatas[roomData.roomId].UpdateData();
            }
        }

        /// <summary>
        /// 释放Data
        /// </summary>
        public void Dispose()
        {
            IsInit = false;
        }

        public void SetCurRoomData(Room r, RoomData data)
        {
            UpdateRoomData(data);
            // The indexer cannot miss here, because UpdateRoomData has just added the entry if it
            // was absent. Goods are reset to free before the view is bound.
            CurRoomData = MyDatas[data.roomId];

            //设置检测状态是空闲的
            CurRoomData.SetAllGoodsFree();
            CurRoomData.SetRoom(r);
        }

        #region 获取房屋数据
        public MyRoomData GetMyRoomData(int roomId)
        {
            MyRoomData roomData;
            MyDatas.TryGetValue(roomId, out roomData);
            return roomData;
        }

        

        #endregion
        /// <summary>
        /// Tenants are matched by HouseId against roomId, and the MyDatas indexer throws if that
        /// room was never loaded. Nothing happens when no tenant matches or when there are fewer
        /// beds than tenants. Otherwise every bed is cleared, and each tenant draws a random bed
        /// from those left, which is then removed so no bed is shared. With 3 beds and 2 tenants
        /// the draws are from 3 then 2, leaving one bed at -1. The new BedIds are passed to
        /// TenantDataManager.
        /// </summary>
        public void ResetTenantBed(int roomId)
        {
            //所有租客
            List<TenantData> tenantSomeRooms = new List<TenantData>();
            foreach (var tvKV in Singleton<TenantDataManager>.Instance.MyTenants)
            {
                TenantData tv = tvKV.Value;
                if (tv.HouseId == roomId)
                {
                    tenantSomeRooms.Add(tv);
                }
            }
            if (tenantSomeRooms.Count == 0)
                return;
            var rd = MonoSingleton<BuildModel>.Instance.GetRoomData(roomId);
            //所有床位
            List<RoomGoodsData> bedSomeRooms = MyDatas[roomId].GetAllBeds();
            if (bedSomeRooms.Count < tenantSomeRooms.Count)
            {
                Debug.LogError("RoomDataManager.ResetTenantBed 床位数少于租客数是不允许的 beds " + bedSomeRooms.Count + " tenants " + tenantSomeRooms.Count);
                return;
            }
            //释放所有床位
            for (int i = 0; i < bedSomeRooms.Count; i++)
            {
                RoomGoodsData rg = bedSomeRooms[i];
                rg.RentedTenantId = -1;
            }
            //重新分配床位
            for (int i = 0; i < tenantSomeRooms.Count; i++)
            {
                TenantData tv = tenantSomeRooms[i];
                int c = bedSomeRooms.Count;
                int idx = Random.Range(0, c);
                RoomGoodsData rg = bedSomeRooms[idx];
                tv.BedId = rg.Id;
                rg.RentedTenantId = tv.ConfigData.TypeId;
                bedSomeRooms.RemoveAt(idx);
            }
            Singleton<TenantDataManager>.Instance.RequestResetTenantBed(tenantSomeRooms);
        }
    }
}
