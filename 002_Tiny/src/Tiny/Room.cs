/*
 * The inside of a house being renovated: its floor, the four fixed outer walls, and every item the
 * player placed, loaded from and saved to BuildModel's RoomData. The floor is size cells of 2 m,
 * with the room origin at its corner. A state machine (Build_Norml, Build_Put, Build_Paint,
 * Build_Embed) holds what a tap does. It counts the items of each kind for UseLimit and keeps the
 * coin spent in this renovation (totalCost, kept by the cost view).
 */
using System.Collections.Generic;
using Tiny.Config;
using Tiny.Fsm;
using Tiny.Gamelogic;
using Tiny.Utility;
using UnityEngine;
using FurnitureData = Tiny.Gamelogic.FurnitureData;

namespace Tiny
{
    public class Room : MonoBehaviour
    {
        /// <summary>
        /// Meters per floor cell: Init turns a cell count of (3, 4) into a size of (6, 8) meters.
        /// </summary>
        public const float cellSize = 2;
        /// <summary>
        /// The floor always has eId 1, and maxEId starts there, so the first new item gets 2.
        /// </summary>
        private const int floorEId = 1;

        public int roomId;
        /// <summary>
        /// 本次装修的花费
        /// </summary>
        public int totalCost;
        public RoomState roomState;
        /// <summary>
        /// 物品Id -> 已放置数量
        /// </summary>
        public Dictionary<int, int> limitFurnitureDic = new Dictionary<int, int>();
        /// <summary>
        /// 可摆放的家具
        /// </summary>
        public List<Furniture> furnitureCtrlList = new List<Furniture>();
        /// <summary>
        /// 墙体与嵌入墙体的门
        /// </summary>
        public List<Furniture> furnitureWallList = new List<Furniture>();
        /// <summary>
        /// 地板
        /// </summary>
        public List<Furniture> furnitureFloorList = new List<Furniture>();
        /// <summary>
        /// 房屋外墙，镜头看向房内时隐藏
        /// </summary>
        public List<GameObject> fixWallList = new List<GameObject>();
        /// <summary>
        /// 地面大小(米)
        /// </summary>
        public Vector2 size;

        /// <summary>
        /// Created at the end of Init; ChangeState calls need Init to have run first.
        /// </summary>
        private IFsm<Room> fsm;
        /// <summary>
        /// Highest eId made by CreatePiece, loaded items included, so CreateFurniture(config) hands
        /// out an id above every one made so far.
        /// </summary>
        private int maxEId = floorEId;

        public void Init(int roomId, Vector2 cellCount)
        {
            this.roomId = roomId;
            size = cellCount * cellSize;

            Furniture floor = CreatePiece(floorEId, FurnitureType.Floor, ConfigManager.Instance.Get<BuildItemConfig>(DefItemId.defPaintFloor), 1);
            // The floor sits centred: a size of (6, 8) puts it at (3, 0, 4).
            floor.transform.localPosition = new Vector3(size.x * 0.5f, 0, size.y * 0.5f);
            floor.size = size;
            // The floor has one face, so one paint id, starting with the default floor paint.
            floor.paintIds.Add(DefItemId.defPaintFloor);
            floor.SetState(FurnitureState.HasPut_NoSelect);
            furnitureFloorList.Add(floor);

            // Each fixed wall sits at the middle of one floor edge.
            CreateFixWall("FixWall_Front", new Vector3(size.x * 0.5f, 0, 0));
            CreateFixWall("FixWall_Back", new Vector3(size.x * 0.5f, 0, size.y));
            CreateFixWall("FixWall_Left", new Vector3(0, 0, size.y * 0.5f));
            CreateFixWall("FixWall_Right", new Vector3(size.x, 0, size.y * 0.5f));

            // Loading after the floor exists lets a saved paint entry for eId 1 find the floor
            // through GetFurniture.
            Load(MonoSingleton<BuildModel>.Instance.GetRoomData(roomId));

            // The name carries the room id, so each room has its own FSM, started in Build_Norml
            // once its content is in place.
            fsm = MonoSingleton<AppController>.Instance.fsmManager.CreateFsm("Room" + roomId, this,
                new Build_Norml(), new Build_Put(), new Build_Paint(), new Build_Embed());
            fsm.Start<Build_Norml>();
        }

        private void OnDestroy()
        {
            // Also checks AppController, which may already be gone when the room is torn down.
            if (fsm != null && MonoSingleton<AppController>.Instance != null)
            {
                MonoSingleton<AppController>.Instance.fsmManager.DestroyFsm(fsm);
            }
        }

        private void CreateFixWall(string name, Vector3 pos)
        {
            GameObject wall = new GameObject(name);
            wall.transform.SetParent(transform, false);
            wall.transform.localPosition = pos;
            fixWallList.Add(wall);
        }

        /// <summary>
        /// 按存档摆出家具与粉刷
        /// </summary>
        private void Load(RoomData data)
        {
            foreach (FurnitureData fData in data.furnitureDataList)
            {
                BuildItemConfig config = ConfigManager.Instance.Get<BuildItemConfig>(fData.typeId);
                Furniture f = CreateFurniture(fData.eId, config);
                f.transform.localPosition = fData.pos;
                f.transform.localEulerAngles = new Vector3(0, fData.rotY, 0);
                // Items restored from the save get isOri set.
                f.isOri = true;
                AddFurniture(f);
            }
            foreach (PaintData pData in data.paintDataList)
            {
                // Paint goes on after every item exists; entries whose eId matches nothing are
                // skipped, and matched items lose their default paint ids.
                Furniture f = GetFurniture(pData.eId);
                if (f != null)
                {
                    f.paintIds.Clear();
                    f.paintIds.AddRange(pData.paintIds);
                }
            }
        }

        private Furniture CreatePiece(int eId, FurnitureType type, BuildItemConfig config, int faceCount)
        {
            // Names read like Item_5 for free items or Wall_3 for typed pieces.
            GameObject go = new GameObject(type == FurnitureType.None ? "Item_" + eId : type + "_" + eId);
            go.transform.SetParent(transform, false);
            Furniture f = go.AddComponent<Furniture>();
            f.Init(eId, type, config, faceCount);
            if (eId > maxEId)
            {
                maxEId = eId;
            }
            return f;
        }

        /// <summary>
        /// 新建一件物品(未放入房间)：墙体两面可粉刷，门嵌在墙上
        /// </summary>
        public Furniture CreateFurniture(int eId, BuildItemConfig config)
        {
            // RuleType 1 makes a wall with two faces, each starting with the default wall paint;
            // RuleType 3 and 4 make a WallPos piece with two faces but no paint ids; anything else
            // is a free item with no faces.
            if (config.RuleType == 1)
            {
                Furniture wall = CreatePiece(eId, FurnitureType.Wall, config, 2);
                wall.paintIds.Add(DefItemId.defPaintWall);
                wall.paintIds.Add(DefItemId.defPaintWall);
                return wall;
            }
            if (config.RuleType == 3 || config.RuleType == 4)
            {
                return CreatePiece(eId, FurnitureType.WallPos, config, 2);
            }
            return CreatePiece(eId, FurnitureType.None, config, 0);
        }

        public Furniture CreateFurniture(BuildItemConfig config)
        {
            // With maxEId 7 the new item gets 8, and CreatePiece raises maxEId to 8.
            return CreateFurniture(maxEId + 1, config);
        }

        #region 房间内物品
        public void AddFurniture(Furniture f)
        {
            // A typeId equal to FurnitureType.None sends the item to the movable list; every other
            // type goes to the wall list.
            if (f.typeId == (int)FurnitureType.None)
            {
                furnitureCtrlList.Add(f);
            }
            else
            {
                furnitureWallList.Add(f);
            }
            int count;
            // A missing key leaves count at 0, so the first copy records 1.
            limitFurnitureDic.TryGetValue(f.itemConfig.TypeId, out count);
            limitFurnitureDic[f.itemConfig.TypeId] = count + 1;
            f.SetState(FurnitureState.HasPut_NoSelect);
        }

        public bool RemoveFurniture(Furniture f)
        {
            // Only movable and wall items can be removed; the floor or an unknown item returns
            // false and leaves the counts alone.
            if (!furnitureCtrlList.Remove(f) && !furnitureWallList.Remove(f))
            {
                return false;
            }
            // The entry stays, at 0, when the last copy goes.
            limitFurnitureDic[f.itemConfig.TypeId]--;
            return true;
        }

        public bool HasFurniture(Furniture f)
        {
            return furnitureCtrlList.Contains(f) || furnitureWallList.Contains(f);
        }

        public Furniture GetFurniture(int eId)
        {
            // Searches movable items, then walls, then the floor, returning the first match or
            // null.
            Furniture f = furnitureCtrlList.Find(a => a.eId == eId);
            if (f == null)
            {
                f = furnitureWallList.Find(a => a.eId == eId);
            }
            if (f == null)
            {
                f = furnitureFloorList.Find(a => a.eId == eId);
            }
            return f;
        }

        /// <summary>
        /// 世界坐标点是否在某件家具的占地内
        /// </summary>
        public bool ContainInFurniture(Vector3 point)
        {
            // The point is taken into room space and its x and z are compared with each movable
            // item's area; walls and the floor are not checked.
            Vector3 local = transform.InverseTransformPoint(point);
            Vector2 p = new Vector2(local.x, local.z);
            foreach (Furniture f in furnitureCtrlList)
            {
                if (f.GetArea().Contains(p))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 房门
        /// </summary>
        public Furniture GetOutDoor()
        {
            return furnitureWallList.Find(a => a.itemConfig.ItemType.Equals(ItemType.Door));
        }

        /// <summary>
        /// 粉刷面上的粉刷物品Id
        /// </summary>
        public string GetPaintInfo(Transform face)
        {
            Furniture f = face.parent.GetComponent<Furniture>();
            // The face's sibling index picks the paint id, so a wall's second face reads
            // paintIds[1]; faces must stay in the same order as paintIds.
            return f.paintIds[face.GetSiblingIndex()].ToString();
        }

        /// <summary>
        /// 家具能否放在当前位置：在地面内且不与其他家具重叠
        /// </summary>
        public bool CanPut(Furniture f)
        {
            Rect area = f.GetArea();
            // Area and size are both in room meters: in a 6 by 8 room, an area reaching x 6.5 is
            // out.
            if (area.xMin < 0 || area.yMin < 0 || area.xMax > size.x || area.yMax > size.y)
            {
                return false;
            }
            foreach (Furniture other in furnitureCtrlList)
            {
                // Each item skips itself, so an item already placed is not blocked by its own area
                // while it is moved; the floor is not tested.
                if (other != f && other.GetArea().Overlaps(area))
                {
                    return false;
                }
            }
            foreach (Furniture other in furnitureWallList)
            {
                if (other != f && other.GetArea().Overlaps(area))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 找一个能放下的位置(按0.5米逐格)，没有则返回false
        /// </summary>
        public bool AutoPlace(Furniture f)
        {
            // Rows go along z and positions along x, both including the far edge: a 6 by 8 room
            // tries 13 times 17, that is 221 spots, and the first fit wins.
            for (float z = 0; z <= size.y; z += 0.5f)
            {
                for (float x = 0; x <= size.x; x += 0.5f)
                {
                    f.transform.localPosition = new Vector3(x, 0, z);
                    if (CanPut(f))
                    {
                        return true;
                    }
                }
            }
            // With no fit, the item is left at the room centre.
            f.transform.localPosition = new Vector3(size.x * 0.5f, 0, size.y * 0.5f);
            return false;
        }
        #endregion

        #region 状态
        public void ChangeState(RoomState state)
        {
            // Only Paint and Embed have their own states; every other value goes to Build_Norml,
            // so Build_Put is reached only through the generic ChangeState.
            switch (state)
            {
                case RoomState.Paint:
                    fsm.ChangeState<Build_Paint>();
                    break;
                case RoomState.Embed:
                    fsm.ChangeState<Build_Embed>();
                    break;
                default:
                    fsm.ChangeState<Build_Norml>();
                    break;
            }
        }

        public void ChangeState<T>() where T : FsmState<Room>
        {
            fsm.ChangeState<T>();
        }
        #endregion

        /// <summary>
        /// 保存房间的家具与粉刷
        /// </summary>
        public void SaveFurnitureData()
        {
            RoomData data = MonoSingleton<BuildModel>.Instance.GetRoomData(roomId);
            // The room's saved lists are rebuilt from scratch on each save.
            data.furnitureDataList.Clear();
            data.paintDataList.Clear();
            // A copy, so adding the floor below leaves the room's own lists alone.
            List<Furniture> list = new List<Furniture>(furnitureCtrlList);
            list.AddRange(furnitureWallList);
            foreach (Furniture f in list)
            {
                FurnitureData fData = new FurnitureData();
                fData.eId = f.eId;
                fData.typeId = f.itemConfig.TypeId;
                fData.pos = f.transform.localPosition;
                // Only the Y rotation is kept, which is what Load restores.
                fData.rotY = f.transform.localEulerAngles.y;
                data.furnitureDataList.Add(fData);
            }
            // The floor joins only the paint pass; Init makes the floor itself each time.
            list.AddRange(furnitureFloorList);
            foreach (Furniture f in list)
            {
                // Items with no paint ids, such as free items as created here, write no paint
                // entry.
                if (f.paintIds.Count == 0)
                {
                    continue;
                }
                PaintData pData = new PaintData();
                pData.eId = f.eId;
                pData.typeId = f.itemConfig.TypeId;
                pData.paintIds.AddRange(f.paintIds);
                data.paintDataList.Add(pData);
            }
            MonoSingleton<BuildModel>.Instance.ReqSaveRoom(data);
        }
    }
}
