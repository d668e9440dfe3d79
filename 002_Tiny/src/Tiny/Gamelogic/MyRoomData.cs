/*
 * Mirrors one room from BuildModel, looked up by Id on every roomData access, as a table of
 * RoomGoodsData keyed by furniture eId. UpdateData must run after the room's furniture list
 * changes, because every query walks roomData.furnitureDataList and fetches goods from that table.
 * SetRoom then binds each goods entry to its Furniture in the Room view, and the navigation
 * methods need that view and those bindings. A bed counts as free when its RentedTenantId is zero
 * or negative; RentBed and UnRentBed set that id. Random points come either from the current house
 * or from a sampled NavMesh triangle.
 */
using System.Collections.Generic;
using Tiny.Config;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.AI;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 房间数据
    /// </summary>
    public class MyRoomData
    {
        public int Id;
        /// <summary>
        /// Not cached: each read asks BuildModel again, so loops that touch it on every pass repeat
        /// the lookup.
        /// </summary>
        public RoomData roomData 
        { 
            get 
            { 
                return MonoSingleton<BuildModel>.Instance.GetRoomData(Id); 
            } 
        }
        public readonly Dictionary<int, RoomGoodsData> GoodsData = new Dictionary<int, RoomGoodsData>();
        public Room View;
        public NavMeshTriangulation NavData;
        public MyRoomData(int id)
        {
            Id = id;
            UpdateData();
        }

        /// <summary>
        /// Adds goods for eIds not yet known and refreshes existing ones; entries whose furniture
        /// has left the list stay in GoodsData.
        /// </summary>
        public void UpdateData()
        {
            for (int i = 0; i < roomData.furnitureDataList.Count; i++)
            {
                FurnitureData fv = roomData.furnitureDataList[i];
                var config = Singleton<ConfigManager>.Instance.Get<BuildItemConfig>(fv.typeId);
                if (!GoodsData.ContainsKey(fv.eId))
                {
                    RoomGoodsData rg = new RoomGoodsData(fv, ClipHash.GoodsLaunch);
                    GoodsData.Add(rg.Id, rg);
                }
                else
                {
                    GoodsData[fv.eId].UpdateData(fv, ClipHash.GoodsLaunch);
                }
            }
        }

        /// <summary>
        /// Links every known goods entry to the Furniture with the same id in the given view,
        /// storing whatever GetFurniture returns.
        /// </summary>
        public void SetRoom(Room r)
        {
            View = r;
            foreach (var kv in GoodsData)
            {
                RoomGoodsData rg = kv.Value;
                Furniture f = r.GetFurniture(rg.Id);
                rg.Fture = f;
            }
        }

        #region 裸体办法
        public RoomGoodsData GetGoods(int id)
        {
            RoomGoodsData v;
            GoodsData.TryGetValue(id, out v);
            return v;
        }

        public void SetAllGoodsFree()
        {
            foreach (var kv in GoodsData)
            {
                kv.Value.Freed();
            }
        }

        /// <summary>
        /// Returns the first goods, in furniture-list order, whose Interactive category matches and
        /// that is either free or already held by myId, so a tenant can find again what it holds.
        /// Returns null when none matches.
        /// </summary>
        public RoomGoodsData GetFreeGoods(int categoryId, int myId)
        {
            RoomGoodsData targetGoods = null;
            for (int i = 0; i < roomData.furnitureDataList.Count; i++)
            {
                FurnitureData fv = roomData.furnitureDataList[i];
                RoomGoodsData gd = GetGoods(fv.eId);
                if (gd.ConfigData.Interactive == categoryId)
                {
                    if (gd.Free || gd.UseTenantId == myId)
                    {
                        targetGoods = gd;
                        break;
                    }
                }
            }
            return targetGoods;
        }
        /// <summary>
        /// 获取床数据
        /// </summary>
        /// <returns></returns>
        public List<RoomGoodsData> GetAllBeds()
        {
            // Beds are gathered in furniture-list order; RoomDataManager.ResetTenantBed hands them
            // out at random from this list.
            List<RoomGoodsData> tmps = new List<RoomGoodsData>();
            for (int i = 0; i < roomData.furnitureDataList.Count; i++)
            {
                FurnitureData fv = roomData.furnitureDataList[i];
                RoomGoodsData gd = GetGoods(fv.eId);
                if (gd.IsBed)
                {
                    tmps.Add(gd);
                }
            }
            return tmps;
        }
        /// <summary>
        /// 床的总数量
        /// </summary>
        /// <returns></returns>
        public int GetBedCount()
        {
            int bedCount = 0;
            for (int i = 0; i < roomData.furnitureDataList.Count; i++)
            {
                FurnitureData fv = roomData.furnitureDataList[i];
                RoomGoodsData gd = GetGoods(fv.eId);
                if (gd.IsBed)
                {
                    bedCount++;
                }
            }
            return bedCount;
        }
        /// <summary>
        /// 获取空床数量
        /// </summary>
        /// <returns></returns>
        public int GetFreeBedCount()
        {
            int count = 0;
            for (int i = 0; i < roomData.furnitureDataList.Count; i++)
            {
                FurnitureData fv = roomData.furnitureDataList[i];
                RoomGoodsData gd = GetGoods(fv.eId);
                if (gd.RentedTenantId <= 0 && gd.IsBed)
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// 随机获取一个没被占用的床数据
        /// </summary>
        /// <returns></returns>
        public int GetFreeBed()
        {
            // Returns the Id of the first free bed in furniture-list order, or -1 when every bed
            // is taken or there are none.
            int freeBedId = -1;
            for (int i = 0; i < roomData.furnitureDataList.Count; i++)
            {
                FurnitureData fv = roomData.furnitureDataList[i];
                RoomGoodsData gd = GetGoods(fv.eId);
                if (gd.RentedTenantId <= 0 && gd.IsBed)
                {
                    freeBedId = gd.Id;
                    break;
                }
            }
            return freeBedId;
        }
        /// <summary>
        /// 分配一个床位给租客
        /// </summary>
        /// <param name="houseId"></param>
        /// <param name="tenantId"></param>
        /// <param name="bedId"></param>
        public void RentBed(int houseId, int tenantId, int bedId)
        {
            // Calls for another house are ignored, and an unknown bedId changes nothing; only the
            // first goods with that Id is marked.
            if (houseId == Id)
            {
                for (int i = 0; i < roomData.furnitureDataList.Count; i++)
                {
                    FurnitureData fv = roomData.furnitureDataList[i];
                    RoomGoodsData gd = GetGoods(fv.eId);
                    if (gd.Id == bedId)
                    {
                        gd.RentedTenantId = tenantId;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 租客搬走了.释放床
        /// </summary>
        /// <param name="houseId"></param>
        /// <param name="bedId"></param>
        public void UnRentBed(int houseId, int bedId)
        {
            if (houseId == Id)
            {
                for (int i = 0; i < roomData.furnitureDataList.Count; i++)
                {
                    FurnitureData fv = roomData.furnitureDataList[i];
                    RoomGoodsData gd = GetGoods(fv.eId);
                    if (gd.Id == bedId)
                    {
                        // -1 makes the bed count as free again in the free-bed queries.
                        gd.RentedTenantId = -1;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 所有床位置
        /// </summary>
        /// <returns></returns>
        public List<Vector3> GetBedNavPosition()
        {
            List<Vector3> tmps = new List<Vector3>();
            for (int i = 0; i < roomData.furnitureDataList.Count; i++)
            {
                FurnitureData fv = roomData.furnitureDataList[i];
                RoomGoodsData gd = GetGoods(fv.eId);
                if (gd.IsBed)
                {
                    // Each bed contributes one randomly chosen waypoint of its Furniture, so
                    // repeated calls can return different positions.
                    Vector3 targetPositon = GetNavPosition(gd);
                    tmps.Add(targetPositon);
                }
            }
            return tmps;
        }
        /// <summary>
        /// 空床位置
        /// </summary>
        /// <returns></returns>
        public List<Vector3> GetFreeBedNavPosition()
        {
            List<Vector3> tmps = new List<Vector3>();
            for (int i = 0; i < roomData.furnitureDataList.Count; i++)
            {
                FurnitureData fv = roomData.furnitureDataList[i];
                RoomGoodsData gd = GetGoods(fv.eId);
                if (gd.RentedTenantId <= 0 && gd.IsBed)
                {
                    Vector3 targetPositon = GetNavPosition(gd);
                    tmps.Add(targetPositon);
                }
            }
            return tmps;
        }

        /// <summary>
        /// 空床数量等量的位置
        /// </summary>
        /// <returns></returns>
        public List<Vector3> GetFreeBedCountRandomPosition()
        {
            // Produces as many points as there are free beds, each from a separate
            // GetNavRandomPoint call; with no free beds the list is empty.
            int bedCount = GetFreeBedCount();
            List<Vector3> tmps = new List<Vector3>();
            for (int i = 0; i < bedCount; i++)
            {
                tmps.Add(GetNavRandomPoint());
            }
            return tmps;
        }

        public Vector3 GetNavRandomPoint()
        {
            // Samples from BuildManager's current house, not from this room's View.
            Vector3 rand = MonoSingleton<BuildManager>.Instance.curHouse.GetNavRandomPoint();
            Debug.Log("MyRoomData.GetNavRandomPoint " + rand);
            return rand;
        }
        /// <summary>
        /// 随机位置
        /// </summary>
        /// <returns></returns>
        public Vector3 GetNavRandomPosition()
        {
            // Recomputes the whole NavMesh triangulation on every call and keeps it in NavData.
            // Indices come in triples, so t is the first index of a random triangle: 12 indices
            // give 4 triangles, and t is 0, 3, 6 or 9.
            NavData = NavMesh.CalculateTriangulation();
            int t = Random.Range(0, NavData.indices.Length / 3) * 3;
            // Blending two corners and then blending the result with the third gives a point
            // inside that triangle.
            Vector3 point = Vector3.Lerp(Vector3.Lerp(NavData.vertices[NavData.indices[t]], NavData.vertices[NavData.indices[t + 1]], Random.value), NavData.vertices[NavData.indices[t + 2]], Random.value);
            return point;
        }
        
        public Vector3 GetNavRandomOutGoodsPosition()
        {
            // Tries at most 50 samples; if all of them fall inside furniture, the last one is
            // returned anyway.
            int maxCount = 0;
            Vector3 point = Vector3.zero;
            do
            {
                point = GetNavRandomPosition();
                if (!View.ContainInFurniture(point))
                {
                    break;
                }
                maxCount++;
                if (maxCount == 50)
                {
                    break;
                }
            } while (true);
            return point;
        }

        /// <summary>
        /// Samples up to 50 points, skipping those inside furniture, until the agent can reach one
        /// fully or partially. Path corners are appended to pathPoints, which is not cleared first.
        /// After 50 failures the last sample is returned with pstate Nothing and nothing appended.
        /// </summary>
        public Vector3 GetNavRandomPosition(NavMeshAgent nav, 
            Vector3 startPosition,
            List<Vector3> pathPoints,
            out PathStatus pstate)
        {
            int maxCount = 0;
            Vector3 point = Vector3.zero;
            do
            {
                point = GetNavRandomPosition();
                if (!View.ContainInFurniture(point))
                {
                    //在非物品区域里
                    NavMeshPath navMeshPath = new NavMeshPath();
                    nav.CalculatePath(point, navMeshPath);
                    if (navMeshPath.status == NavMeshPathStatus.PathComplete)
                    {
                        pstate = PathStatus.Complete;
                    }
                    else if (navMeshPath.status == NavMeshPathStatus.PathPartial)
                    {
                        pstate = PathStatus.Part;
                    }
                    else
                    {
                        pstate = PathStatus.Nothing;
                    }
                    if (pstate == PathStatus.Complete || pstate == PathStatus.Part)
                    {
                        for (int i = 0; i < navMeshPath.corners.Length; i++)
                        {
                            pathPoints.Add(navMeshPath.corners[i]);
                        }
                        if (pstate == PathStatus.Complete)
                        {
                            // Only a complete path gets the sampled point itself; a partial path
                            // ends at its last reachable corner.
                            pathPoints.Add(point);
                        }
                        break;
                    }
                }
                else
                {
                    pstate = PathStatus.Nothing;
                }
                maxCount ++;
                if (maxCount == 50)
                {
                    break;
                }
            } while (true);
            return point;
        }

        /// <summary>
        /// 导航点
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        private Vector3 GetNavPosition(RoomGoodsData goods)
        {
            // Picks one of the Furniture's state waypoints at random, logging an error first when
            // there are none.
            int goalCount = goods.Fture.stateWayPoints.Count;
            if (goalCount == 0)
            {
                Debug.LogError("MyRoomData.GetNavPosition 物品没有寻路点 " + goods.ConfigData.TypeId);
            }
            int index = Random.Range(0, goalCount);
            return goods.Fture.stateWayPoints[index].transform.position;
        }

        /// <summary>
        /// Handles the path like the sampling overload but for one random waypoint of the given
        /// goods, with no retry. The waypoint is returned even when pstate is Nothing, and
        /// pathPoints is then left untouched.
        /// </summary>
        public Vector3 GetNavPosition(NavMeshAgent nav,
            Vector3 startPosition,
            List<Vector3> pathPoints,
            out PathStatus pstate,
            RoomGoodsData goods)
        {
            Vector3 targetPositon = GetNavPosition(goods);
            NavMeshPath navMeshPath = new NavMeshPath();
            nav.CalculatePath(targetPositon, navMeshPath);
            if (navMeshPath.status == NavMeshPathStatus.PathComplete)
            {
                pstate = PathStatus.Complete;
            }
            else if (navMeshPath.status == NavMeshPathStatus.PathPartial)
            {
                pstate = PathStatus.Part;
            }
            else
            {
                pstate = PathStatus.Nothing;
            }
            if (pstate == PathStatus.Complete || pstate == PathStatus.Part)
            {
                for (int i = 0; i < navMeshPath.corners.Length; i++)
                {
                    pathPoints.Add(navMeshPath.corners[i]);
                }
                if (pstate == PathStatus.Complete)
                {
                    pathPoints.Add(targetPositon);
                }
            }
            return targetPositon;
        }

        /// <summary>
        /// True when any goods in the current furniture list has the given Interactive category,
        /// whether or not it is free.
        /// </summary>
        public bool HasGoods(int categoryId)
        {
            for (int i = 0; i < roomData.furnitureDataList.Count; i++)
            {
                FurnitureData fv = roomData.furnitureDataList[i];
                RoomGoodsData gd = GetGoods(fv.eId);
                if (gd.ConfigData.Interactive == categoryId)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 导航
        /// <summary>
        /// 获取导航点
        /// </summary>
        /// <param name="roomId">门的房间id</param>
        /// <returns></returns>
        public Furniture GetRoomOutDoor(int roomId)
        {
            return View.GetOutDoor();
        }
        /// <summary>
        /// 获取导航点
        /// </summary>
        /// <param name="roomId">门的房间id</param>
        /// <returns></returns>
        public Vector3 GetRoomOutDoorFrontPosition(int roomId)
        {
            // Offsets the door position half a unit along world z, whatever the door's rotation.
            return GetRoomOutDoor(roomId).transform.position + new Vector3(0, 0, 0.5f);
        }
        #endregion
    }
}
