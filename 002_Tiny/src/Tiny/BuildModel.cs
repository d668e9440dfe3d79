/*
 * Room data of the renovation: every room the server keeps (furniture, paint, renovation cost),
 * the items bought and sold since the last save, the renovation settings of BuildInitConfig, and
 * which catalogue items are unlocked. Rooms come with BUILD_ROOM_LIST; a request for every room
 * (InitGameState) sets hasLoadAllRoom when its reply is in. Saves and unlocks go to the server,
 * which settles the coin.
 */
using System.Collections.Generic;
using cocosocket4unity;
using ProtoVO;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.Network;
using Tiny.Utility;
using UnityEngine;
using FurnitureData = Tiny.Gamelogic.FurnitureData;

namespace Tiny
{
    /// <summary>
    /// Owns the client copy of room data and the unlock flags on BuildItemConfig. Replies for room
    /// lists, saves and unlocks arrive through the handlers registered in Awake.
    /// </summary>
    public class BuildModel : MonoSingleton<BuildModel>
    {
        /// <summary>
        /// 所有房间数据 roomId -> RoomData
        /// </summary>
        public Dictionary<int, RoomData> RoomDic = new Dictionary<int, RoomData>();

        /// <summary>
        /// 上次保存后买入卖出的物品
        /// </summary>
        public List<RoomItemData> editorItemList = new List<RoomItemData>();

        /// <summary>
        /// 装修初始参数
        /// </summary>
        public BuildInitData buildInitData = new BuildInitData();

        /// <summary>
        /// 全部房间数据是否已加载
        /// </summary>
        public bool hasLoadAllRoom;

        /// <summary>
        /// Set by an isAll request. The next BUILD_ROOM_LIST reply, whichever request it answers,
        /// clears it and sets hasLoadAllRoom.
        /// </summary>
        private bool m_reqAllRoom;
        /// <summary>
        /// Ids of rooms seen in any room-list reply, without duplicates. Rooms created locally by
        /// GetRoomData are not listed.
        /// </summary>
        private readonly List<int> m_netRoomList = new List<int>();
        /// <summary>
        /// Server-recorded unlocks: replaced by each room-list reply and extended by unlock
        /// replies.
        /// </summary>
        private readonly List<int> m_unlockFurnitureList = new List<int>();
        /// <summary>
        /// One expected coin total per save request, taken back in order as save replies arrive.
        /// </summary>
        private readonly Queue<int> m_saveCostQueue = new Queue<int>();

        protected override void Awake()
        {
            base.Awake();
            NetManager.Instance.AddMsgEvent(Game.BUILD_ROOM_LIST, RespRoomData);
            NetManager.Instance.AddMsgEvent(Game.BUILD_ROOM_SAVE, RespSaveRoom);
            NetManager.Instance.AddMsgEvent(Game.BUILD_UNLOCK_FURNITURE, RespUnlockFurniture);
            SignalManager.Instance.playerPropertyUpdate.AddListener(OnPlayerPropertyUpdate);
        }

        private void OnDestroy()
        {
            SignalManager.Instance.playerPropertyUpdate.RemoveListener(OnPlayerPropertyUpdate);
        }

        #region 房间数据
        /// <summary>
        /// 请求房间数据，roomId为-1时请求全部房间
        /// </summary>
        public void ReqRoomData(int roomId, bool isAll)
        {
            // isAll only marks the request; the roomId sent decides what the server returns.
            if (isAll)
            {
                m_reqAllRoom = true;
            }
            C2SRoomList req = new C2SRoomList();
            req.roomId = roomId;
            NetManager.Instance.Send(Game.BUILD_ROOM_LIST, 0, req);
        }

        private void RespRoomData(ByteBuf msg)
        {
            S2CRoomList resp = ProtoUtil.Decode<S2CRoomList>(msg);
            foreach (RoomInfo info in resp.rooms)
            {
                SetRoomData(info);
                if (!m_netRoomList.Contains(info.roomId))
                {
                    m_netRoomList.Add(info.roomId);
                }
            }
            // Each room-list reply carries the full unlock list, so it replaces the old one before
            // the flags are recomputed.
            m_unlockFurnitureList.Clear();
            m_unlockFurnitureList.AddRange(resp.unlockFurnitures);
            RefreshUnlock();
            if (m_reqAllRoom)
            {
                m_reqAllRoom = false;
                hasLoadAllRoom = true;
            }
        }

        /// <summary>
        /// 这些房间的数据是否都已从服务器取到
        /// </summary>
        public bool HasNetLoadAllRoom(List<int> roomList)
        {
            // An empty list counts as fully loaded.
            foreach (int roomId in roomList)
            {
                if (!m_netRoomList.Contains(roomId))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 房间数据，服务器没有的房间为空房间
        /// </summary>
        public RoomData GetRoomData(int roomId)
        {
            RoomData data;
            // A missing room is created empty and stored, so later calls get the same object.
            if (!RoomDic.TryGetValue(roomId, out data))
            {
                data = new RoomData();
                data.roomId = roomId;
                RoomDic.Add(roomId, data);
            }
            return data;
        }

        private void SetRoomData(RoomInfo info)
        {
            // Overwrites the cost and replaces both lists with the server's, then passes the
            // result to RoomDataManager.
            RoomData data = GetRoomData(info.roomId);
            data.cost = info.cost;
            data.furnitureDataList.Clear();
            foreach (RoomFurniture f in info.furnitures)
            {
                FurnitureData fData = new FurnitureData();
                fData.eId = f.eId;
                fData.typeId = f.typeId;
                fData.pos = new Vector3(f.posX, f.posY, f.posZ);
                fData.rotY = f.rotY;
                data.furnitureDataList.Add(fData);
            }
            data.paintDataList.Clear();
            foreach (RoomPaint p in info.paints)
            {
                PaintData pData = new PaintData();
                pData.eId = p.eId;
                pData.typeId = p.typeId;
                pData.paintIds.AddRange(p.paintIds);
                data.paintDataList.Add(pData);
            }
            RoomDataManager.Instance.UpdateRoomData(data);
        }

        /// <summary>
        /// 房间属性合计
        /// </summary>
        public RoomAttributeData GetAttribute(int roomId)
        {
            RoomAttributeData attr = new RoomAttributeData();
            RoomData data;
            // An unknown room yields all zeros and, unlike GetRoomData, is not added.
            if (!RoomDic.TryGetValue(roomId, out data))
            {
                return attr;
            }
            foreach (FurnitureData fData in data.furnitureDataList)
            {
                AddAttribute(attr, fData.typeId);
            }
            // Paint counts once per slot: a wall with paintIds [7, 7] adds item 7's attributes
            // twice.
            foreach (PaintData pData in data.paintDataList)
            {
                foreach (int paintId in pData.paintIds)
                {
                    AddAttribute(attr, paintId);
                }
            }
            return attr;
        }

        private void AddAttribute(RoomAttributeData attr, int itemId)
        {
            BuildItemConfig config = ConfigManager.Instance.Get<BuildItemConfig>(itemId);
            // An id with no config adds nothing.
            if (config == null)
            {
                return;
            }
            attr.totalComfort += config.Comfort;
            attr.totalTechnology += config.Technology;
            attr.totalEntertainment += config.Entertainment;
            attr.totalNatural += config.Natural;
            attr.totalArt += config.Art;
            attr.totalSport += config.Sport;
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存房间，并把上次保存后买卖的物品交给服务器结算
        /// </summary>
        public void ReqSaveRoom(RoomData data)
        {
            C2SRoomSave req = new C2SRoomSave();
            RoomInfo info = new RoomInfo();
            info.roomId = data.roomId;
            info.cost = data.cost;
            foreach (FurnitureData fData in data.furnitureDataList)
            {
                RoomFurniture f = new RoomFurniture();
                f.eId = fData.eId;
                f.typeId = fData.typeId;
                f.posX = fData.pos.x;
                f.posY = fData.pos.y;
                f.posZ = fData.pos.z;
                f.rotY = fData.rotY;
                info.furnitures.Add(f);
            }
            foreach (PaintData pData in data.paintDataList)
            {
                RoomPaint p = new RoomPaint();
                p.eId = pData.eId;
                p.typeId = pData.typeId;
                p.paintIds.AddRange(pData.paintIds);
                info.paints.Add(p);
            }
            req.room = info;
            // Expected coin change: buys add UseCost × count, and every other deal type subtracts
            // SellCost × count; e.g. buying 2 at 50 and selling 1 at 20 gives 100 − 20 = 80.
            int cost = 0;
            foreach (RoomItemData item in editorItemList)
            {
                RoomItemInfo itemInfo = new RoomItemInfo();
                itemInfo.itemTypeId = item.itemTypeId;
                itemInfo.dealType = (int)item.dealType;
                itemInfo.count = item.count;
                req.items.Add(itemInfo);
                BuildItemConfig config = ConfigManager.Instance.Get<BuildItemConfig>(item.itemTypeId);
                cost += item.dealType == DealType.DEAL_TYPE_ADD ? config.UseCost * item.count : -config.SellCost * item.count;
            }
            // The list is cleared once the request is built, so each purchase is settled by one
            // save only.
            editorItemList.Clear();
            // Queued before sending, so RespSaveRoom can pair the total with its reply.
            m_saveCostQueue.Enqueue(cost);
            NetManager.Instance.Send(Game.BUILD_ROOM_SAVE, 0, req);
        }

        private void RespSaveRoom(ByteBuf msg)
        {
            S2CRoomSave resp = ProtoUtil.Decode<S2CRoomSave>(msg);
            // Dequeued before the result check, so the queue stays in step even when a save fails;
            // an empty queue gives 0.
            int cost = m_saveCostQueue.Count > 0 ? m_saveCostQueue.Dequeue() : 0;
            if (resp.resultData.result != 0)
            {
                Debug.LogError("保存房间失败 roomId " + resp.room.roomId);
                // On failure, the room is requested again to restore the server's version, and the
                // dequeued total is dropped.
                ReqRoomData(resp.room.roomId, false);
                return;
            }
            SetRoomData(resp.room);
            // 服务器已扣除这些金币，本次装修的未结算花费随之减少
            Room room = MonoSingleton<BuildManager>.Instance.curRoom;
            // Only the room currently open in BuildManager has its pending total lowered; e.g.
            // totalCost 120 and a settled 80 leave 40.
            if (room != null && room.roomId == resp.room.roomId)
            {
                room.totalCost -= cost;
            }
        }
        #endregion

        #region 解锁
        /// <summary>
        /// 花金币解锁装修物品
        /// </summary>
        public void ReqUnlockFurniture(int id)
        {
            C2SUnlock2UseFurniture req = new C2SUnlock2UseFurniture();
            req.furnitureId = id;
            NetManager.Instance.Send(Game.BUILD_UNLOCK_FURNITURE, 0, req);
        }

        private void RespUnlockFurniture(ByteBuf msg)
        {
            S2CUnlock2UseFurniture resp = ProtoUtil.Decode<S2CUnlock2UseFurniture>(msg);
            if (resp.resultData.result != 0)
            {
                Debug.LogError("解锁装修物品失败 " + resp.furnitureId);
                return;
            }
            // Added once to the server list. The config flag is then set directly instead of
            // through RefreshUnlock.
            if (!m_unlockFurnitureList.Contains(resp.furnitureId))
            {
                m_unlockFurnitureList.Add(resp.furnitureId);
            }
            ConfigManager.Instance.Get<BuildItemConfig>(resp.furnitureId).unlock = true;
            RenovationSignal.UnlockItemSignal.Dispatch(resp.furnitureId);
        }

        private void OnPlayerPropertyUpdate(string name)
        {
            // A level change can cross "1_level" thresholds, so all flags are recomputed.
            if (name.Equals("level"))
            {
                RefreshUnlock();
            }
        }

        /// <summary>
        /// Unlock "0" 不用解锁，"1_等级" 到等级解锁，其他由服务器记录
        /// </summary>
        private void RefreshUnlock()
        {
            // With no player info the level is 0, so only items gated at level 0 unlock.
            int level = GameData.Instance.playerInfo != null ? GameData.Instance.playerInfo.level : 0;
            foreach (BuildItemConfig config in ConfigManager.Instance.GetDatas<BuildItemConfig>().Values)
            {
                string[] unlockArray = config.Unlock.Split('_');
                if (unlockArray[0].Equals("0"))
                {
                    config.unlock = true;
                }
                else if (unlockArray[0].Equals("1"))
                {
                    // e.g. "1_5" unlocks at level 5 and above, but not at level 4.
                    config.unlock = level >= int.Parse(unlockArray[1]);
                }
                else
                {
                    // Any other first part defers to the server's list, matched by TypeId.
                    config.unlock = m_unlockFurnitureList.Contains(config.TypeId);
                }
            }
        }
        #endregion
    }
}
