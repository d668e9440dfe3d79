// Stands in for the game's server: renovation rooms (furniture, paint) and furniture unlocked with coin.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ProtoVO;
using Tiny.Config;

namespace GameServer
{
    internal sealed partial class Handlers
    {
        private const int DealAdd = (int)Tiny.Gamelogic.DealType.DEAL_TYPE_ADD;
        private const int DealDelete = (int)Tiny.Gamelogic.DealType.DEAL_TYPE_DELETE;
        private const string UnlockByCoin = "2";

        private void RegisterRooms()
        {
            On<C2SRoomList>(Game.BUILD_ROOM_LIST, OnRoomList);
            On<C2SRoomSave>(Game.BUILD_ROOM_SAVE, OnRoomSave);
            On<C2SUnlock2UseFurniture>(Game.BUILD_UNLOCK_FURNITURE, OnUnlockFurniture);
        }

        /// <summary>
        /// The player's room: as last saved, or empty (no furniture, no paint, cost 0).
        /// </summary>
        private static RoomInfo Room(Player p, int roomId)
        {
            RoomInfo room;
            if (!p.Rooms.TryGetValue(roomId, out room))
            {
                room = new RoomInfo { roomId = roomId };
            }
            return room;
        }

        /// <summary>
        /// A new apartment's room (the house its Prefabs names, "..._roomId") starts with the pieces
        /// its tenants' fit-up demands bring in, as the client finds them there by eId: a new-piece
        /// row's first PositionId, an exchange row's second. The piece is the first free-standing
        /// item (RuleType 2) of the row's kind (Tpye = the item's SortType1) that is no bed (beds
        /// count the house's tenants), set in a row along the back of the floor (the house
        /// resource's "wxd" cells of 2 m). The service screen hides them until the apartment's
        /// layout names their position.
        /// </summary>
        private void StartApartmentRoom(Player p, BuildingBaseConfig building)
        {
            int roomId = HouseOf(building);
            if (roomId == 0 || p.Rooms.ContainsKey(roomId))
            {
                return;
            }
            CityBuildingConfig house = m_tables.Get<CityBuildingConfig>(roomId);
            Match size = Regex.Match(house != null ? house.HouseResource ?? "" : "", "_\\d+x(\\d+)_");
            int depth = size.Success ? int.Parse(size.Groups[1].Value) : 3;
            RoomInfo room = new RoomInfo { roomId = roomId };
            foreach (BuildingDecorationConfig deco in m_tables.Rows<BuildingDecorationConfig>())
            {
                int index = deco.RequireId == (int)Tiny.Gamelogic.DecorationType.New ? 0 : 1;
                if (deco.BuildingId != building.TypeId || deco.PositionId == null || deco.PositionId.Count <= index
                    || room.furnitures.Exists(f => f.eId == deco.PositionId[index]))
                {
                    continue;
                }
                BuildItemConfig item = m_tables.Rows<BuildItemConfig>().Find(
                    x => x.RuleType == 2 && x.ItemType != Tiny.Gamelogic.ItemType.Bed && x.SortType1 != null && x.SortType1.Contains(deco.Tpye));
                if (item == null)
                {
                    continue;
                }
                room.furnitures.Add(new RoomFurniture
                {
                    eId = deco.PositionId[index],
                    typeId = item.TypeId,
                    posX = 1 + 2 * room.furnitures.Count,
                    posZ = depth * 2 - 1
                });
            }
            if (room.furnitures.Count > 0)
            {
                p.Rooms[roomId] = room;
            }
        }

        /// <summary>
        /// roomId -1: every room (one per CityBuildingConfig row, plus any other room saved);
        /// else that room. unlockFurnitures: the items unlocked with coin.
        /// </summary>
        private void OnRoomList(Request req, C2SRoomList msg)
        {
            Player p = req.Player;
            S2CRoomList reply = new S2CRoomList();
            if (msg.roomId == -1)
            {
                List<int> ids = new List<int>();
                foreach (CityBuildingConfig cfg in m_tables.Rows<CityBuildingConfig>())
                {
                    ids.Add(cfg.TypeId);
                }
                foreach (int id in p.Rooms.Keys)
                {
                    if (!ids.Contains(id))
                    {
                        ids.Add(id);
                    }
                }
                foreach (int id in ids)
                {
                    reply.rooms.Add(Room(p, id));
                }
            }
            else
            {
                reply.rooms.Add(Room(p, msg.roomId));
            }
            reply.unlockFurnitures.AddRange(p.UnlockFurnitures);
            req.Reply(Game.BUILD_ROOM_LIST, reply);
        }

        /// <summary>
        /// Settles the items bought (UseCost each) and sold (SellCost each) since the last save,
        /// then stores the room as sent. Result 1 (nothing stored, the stored room returned) when
        /// the coin is short or an item is unknown.
        /// </summary>
        private void OnRoomSave(Request req, C2SRoomSave msg)
        {
            Player p = req.Player;
            S2CRoomSave reply = new S2CRoomSave();
            RoomInfo room = msg.room ?? new RoomInfo();
            long cost = 0;
            foreach (RoomItemInfo item in msg.items)
            {
                BuildItemConfig cfg = m_tables.Get<BuildItemConfig>(item.itemTypeId);
                if (cfg == null || item.count < 0 || (item.dealType != DealAdd && item.dealType != DealDelete))
                {
                    cost = long.MaxValue;
                    break;
                }
                cost += item.dealType == DealAdd ? (long)cfg.UseCost * item.count : -(long)cfg.SellCost * item.count;
            }
            if (cost == long.MaxValue || (cost > 0 && !p.Has(Ids.Coin, cost)))
            {
                reply.resultData = Fail(1);
                reply.room = Room(p, room.roomId);
                req.Reply(Game.BUILD_ROOM_SAVE, reply);
                return;
            }
            if (cost != 0)
            {
                p.Add(Ids.Coin, -cost);
            }
            p.Rooms[room.roomId] = room;
            reply.resultData = Ok();
            reply.room = room;
            req.Reply(Game.BUILD_ROOM_SAVE, reply);
        }

        /// <summary>
        /// An item whose Unlock is "2_&lt;coin&gt;" is unlocked for that coin; result 1 for any other
        /// item or when the coin is short. An item already unlocked costs nothing.
        /// </summary>
        private void OnUnlockFurniture(Request req, C2SUnlock2UseFurniture msg)
        {
            Player p = req.Player;
            S2CUnlock2UseFurniture reply = new S2CUnlock2UseFurniture();
            reply.furnitureId = msg.furnitureId;
            BuildItemConfig cfg = m_tables.Get<BuildItemConfig>(msg.furnitureId);
            string[] unlock = cfg != null && cfg.Unlock != null ? cfg.Unlock.Split('_') : new string[0];
            int price;
            if (unlock.Length < 2 || unlock[0] != UnlockByCoin || !int.TryParse(unlock[1], out price))
            {
                reply.resultData = Fail(1);
            }
            else if (p.UnlockFurnitures.Contains(msg.furnitureId))
            {
                reply.resultData = Ok();
            }
            else if (!p.Take(Ids.Coin, price))
            {
                reply.resultData = Fail(1);
            }
            else
            {
                p.UnlockFurnitures.Add(msg.furnitureId);
                reply.resultData = Ok();
            }
            req.Reply(Game.BUILD_UNLOCK_FURNITURE, reply);
        }
    }
}
