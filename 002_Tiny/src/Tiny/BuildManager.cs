/*
 * Runs the renovation of a house: makes houses from their resource names, enters and leaves a
 * house's build state (3D camera, renovation screen, tenants) or display state, and carries out
 * what the screen asks for the current item: place a new one, move, turn, confirm, sell, return
 * it, paint the floor or a wall, or put a door into a wall. Placing, selling and painting are
 * told to the screen through RenovationSignal, which keeps the cost, and the room is saved; the
 * renters' rents are refreshed from it, and on leaving they are seated in the beds it holds.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;

namespace Tiny
{
    public class BuildManager : MonoSingleton<BuildManager>
    {
        public InBuildType buildType = InBuildType.House;
        public bool isTaskRoom;
        public bool allOver;
        public int taskId;
        public TaskListConfig taskListConfig;
        public LimitType limitType;
        /// <summary>
        /// 从展馆进入，退出装修后回到展馆
        /// </summary>
        public bool exTask;

        /// <summary>
        /// Set on entering the build or display state and never cleared on leaving, so it still
        /// refers to the last house.
        /// </summary>
        public House curHouse;
        public Room curRoom;
        /// <summary>
        /// The item being placed or moved. It is either a new item not yet added to curRoom or an
        /// already placed one, told apart with curRoom.HasFurniture; null when nothing is held.
        /// </summary>
        public Furniture curFurniture;
        /// <summary>
        /// Pose and parent of a placed item, taken when it is clicked. slted is true only while
        /// this snapshot belongs to curFurniture, and RestoreOriData puts the item back from it.
        /// </summary>
        public OriData oriData = new OriData();

        public Camera camera3D;
        public MainCameraController cameraCrtl;

        /// <summary>
        /// True between OnEnterBuildState and LeaveBuild. It makes LeaveBuild run once, makes
        /// ClickFurniture ignore clicks outside building, and makes OnExitDisplayState leave a
        /// house under renovation shown.
        /// </summary>
        private bool isBuilding;
        /// <summary>
        /// Records whether entry created the tenant view, so that LeaveBuild deletes it exactly
        /// once.
        /// </summary>
        private bool hasTenantView;
        /// <summary>
        /// Config chosen for painting or embedding; stored on selection and used by the next click
        /// on a floor or wall.
        /// </summary>
        private BuildItemConfig curPaintConfig;
        private Transform houseRoot;
        /// <summary>
        /// One house per room id, filled by CreateHouse. An entry can hold a destroyed house, which
        /// Unity's overloaded null comparison catches.
        /// </summary>
        private readonly Dictionary<int, House> houseDic = new Dictionary<int, House>();
        /// <summary>
        /// For each house, whether OnEnterBuildState should show tenants. CreateHouse rewrites this
        /// on every call, cache hits included.
        /// </summary>
        private readonly Dictionary<House, bool> houseTenantDic = new Dictionary<House, bool>();

        protected override void Awake()
        {
            base.Awake();

            // Parent of every created house; CreateHouse spaces its children along x.
            houseRoot = new GameObject("Houses").transform;
            houseRoot.SetParent(transform, false);

            GameObject cameraRoot = new GameObject("CameraRoot");
            cameraRoot.transform.SetParent(transform, false);
            cameraCrtl = cameraRoot.AddComponent<MainCameraController>();
            GameObject cameraGo = new GameObject("Camera3D");
            cameraGo.transform.SetParent(cameraRoot.transform, false);
            // Fixed offset with a 35-degree downward tilt, turned 180 degrees about y. The camera
            // starts inactive, and OnEnterDisplayState switches it on.
            cameraGo.transform.localPosition = new Vector3(0, 15.27f, 28.16f);
            cameraGo.transform.localEulerAngles = new Vector3(35, 180, 0);
            camera3D = cameraGo.AddComponent<Camera>();
            cameraGo.SetActive(false);
            cameraCrtl.Init(camera3D);

            // Selection and auto-drag come from the renovation screen; OnDestroy removes these
            // same two listeners.
            RenovationSignal.SltItemSignal.AddListener(SltItemEvent);
            RenovationSignal.AutoDragToSltSignal.AddListener(DragItemEvent);
        }

        private void OnDestroy()
        {
            RenovationSignal.SltItemSignal.RemoveListener(SltItemEvent);
            RenovationSignal.AutoDragToSltSignal.RemoveListener(DragItemEvent);
        }

        #region 房屋
        /// <summary>
        /// 由房屋资源名(…_宽x深_房间Id)创建房屋，useCache时同一房间的房屋只建一次
        /// </summary>
        public House CreateHouse(string id, bool isCreateTenant = false, bool isCreateOutlineRoom = false, bool useCache = true)
        {
            // The room id is the last underscore-separated part; e.g. "house_4x5_1001" gives 1001.
            // A non-numeric last part makes int.Parse throw.
            string[] strs = id.Split('_');
            int roomId = int.Parse(strs[strs.Length - 1]);
            House house;
            // A cached house is reused only if it still exists, and its tenant flag is refreshed
            // even then.
            if (useCache && houseDic.TryGetValue(roomId, out house) && house != null)
            {
                houseTenantDic[house] = isCreateTenant;
                return house;
            }

            // 资源名里没有大小时用房屋配置的资源名
            CityBuildingConfig config = ConfigManager.Instance.Get<CityBuildingConfig>(roomId);
            // The size comes from the id's own WxD part, else from the configured HouseResource
            // name, else 3x3; e.g. "h_4x5_1001" gives (4,5) whatever the config says.
            Vector2 cellCount = GetCellCount(id, config != null ? GetCellCount(config.HouseResource, new Vector2(3, 3)) : new Vector2(3, 3));

            GameObject go = new GameObject(id);
            go.transform.SetParent(houseRoot, false);
            // Because the house is parented first, childCount includes it, so houses sit 30 units
            // apart along x starting at 30.
            go.transform.localPosition = new Vector3(houseRoot.childCount * 30, 0, 0);
            house = go.AddComponent<House>();
            house.Init(roomId, cellCount);
            // The roof is kept only when an outline room is requested.
            if (!isCreateOutlineRoom)
            {
                house.roof.SetActive(false);
            }
            // With useCache false, an older house for the same room is destroyed, so the
            // dictionary keeps one house per room.
            if (houseDic.ContainsKey(roomId) && houseDic[roomId] != null)
            {
                Destroy(houseDic[roomId].gameObject);
            }
            houseDic[roomId] = house;
            houseTenantDic[house] = isCreateTenant;
            return house;
        }

        private Vector2 GetCellCount(string name, Vector2 def)
        {
            // Returns the first part that is entirely digits, then x, then digits; e.g. "a_12x8_3"
            // gives (12,8), while "12x8b" does not match.
            foreach (string str in name.Split('_'))
            {
                Match match = Regex.Match(str, "^(\\d+)x(\\d+)$");
                if (match.Success)
                {
                    return new Vector2(int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value));
                }
            }
            return def;
        }

        /// <summary>
        /// 删除房间的房屋，再进入时重新创建
        /// </summary>
        public void ClearRoom(int roomId)
        {
            House house;
            // Removing the entry makes the next CreateHouse for this room build a new house.
            if (houseDic.TryGetValue(roomId, out house))
            {
                houseDic.Remove(roomId);
                if (house != null)
                {
                    houseTenantDic.Remove(house);
                    Destroy(house.gameObject);
                }
            }
        }

        /// <summary>
        /// 重新登录时清空
        /// </summary>
        public void Clear()
        {
            // Destroys every house and resets the session flags and selection. The camera rig and
            // signal listeners from Awake are kept.
            foreach (House house in houseDic.Values)
            {
                if (house != null)
                {
                    Destroy(house.gameObject);
                }
            }
            houseDic.Clear();
            houseTenantDic.Clear();
            isBuilding = false;
            hasTenantView = false;
            buildType = InBuildType.House;
            isTaskRoom = false;
            allOver = false;
            taskId = 0;
            exTask = false;
            curHouse = null;
            curRoom = null;
            curFurniture = null;
            oriData.slted = false;
        }
        #endregion

        #region 装修状态
        public void OnEnterBuildState(House house)
        {
            isBuilding = true;
            curHouse = house;
            curRoom = house.containRoom;
            curFurniture = null;
            oriData.slted = false;
            allOver = false;
            isTaskRoom = false;
            house.gameObject.SetActive(true);
            house.roof.SetActive(false);
            curRoom.ChangeState(RoomState.Norml);
            cameraCrtl.LookAtInHouse(house);
            if (MonoSingleton<MainCityManager>.Instance != null)
            {
                MonoSingleton<MainCityManager>.Instance.curHouse = house;
            }

            // A house not registered through CreateHouse counts as having no tenants.
            hasTenantView = houseTenantDic.ContainsKey(house) && houseTenantDic[house];
            if (hasTenantView)
            {
                // Room data is refreshed and made current before the tenant view is created.
                RoomDataManager.Instance.UpdateRoomData(house.roomData);
                RoomDataManager.Instance.SetCurRoomData(curRoom, house.roomData);
                TenantDataManager.Instance.CreateMyTenantView();
            }

            // The renovation screen opens last, after the house, camera and tenants are ready.
            MonoSingleton<UIManager>.Instance.Open<RenovationContext>().OpenView<RenovationView>();
        }

        /// <summary>
        /// 退出装修：保存房间，关闭装修界面，回到主城
        /// </summary>
        public void OnExitBuildState()
        {
            // LeaveBuild saves and hides first. Then the main city goes idle if it was in the
            // build state; otherwise only the top bar is reopened.
            LeaveBuild();
            MainCityManager mainCity = MonoSingleton<MainCityManager>.Instance;
            if (mainCity != null && mainCity.curMainCityState == MainCityStateEnum.Build)
            {
                mainCity.Enter(MainCityStateEnum.MainCityIdle);
            }
            else
            {
                MonoSingleton<UIManager>.Instance.Open<MainCityTopContext>().OpenView<MainCityTopView>();
            }
        }

        /// <summary>
        /// 离开装修状态(不切换主城状态)
        /// </summary>
        public void LeaveBuild()
        {
            // The guard makes repeat calls do nothing, e.g. OnExitBuildState after an earlier
            // LeaveBuild.
            if (!isBuilding)
            {
                return;
            }
            isBuilding = false;
            // Unconfirmed work is undone before saving: a new item never added is destroyed, and a
            // moved placed item goes back to its snapshot. SaveRoom therefore records only
            // confirmed placements.
            if (curFurniture != null && !curRoom.HasFurniture(curFurniture))
            {
                Destroy(curFurniture.gameObject);
            }
            else if (curFurniture != null && oriData.slted)
            {
                RestoreOriData();
            }
            curFurniture = null;
            oriData.slted = false;
            curRoom.ChangeState(RoomState.Norml);
            SaveRoom();
            // 租客重新分到房间现有的床上
            RoomDataManager.Instance.ResetTenantBed(curRoom.roomId);
            // Main task progress is judged after the room has been saved.
            Singleton<TaskSysManager>.Instance.JudgeMainTask();
            if (hasTenantView)
            {
                hasTenantView = false;
                TenantDataManager.Instance.DeleteMyTenantView();
            }
            cameraCrtl.RebuildFixWall(curRoom);
            // The house is only hidden; CreateHouse's cache keeps it for the next entry.
            curHouse.gameObject.SetActive(false);
            MonoSingleton<UIManager>.Instance.Close<RenovationContext>(true, true);
        }

        /// <summary>
        /// 从展馆进入的装修，退出后回到展馆
        /// </summary>
        public void CheckExTaskReturn()
        {
            if (!exTask)
            {
                return;
            }
            // Cleared before opening, so the return to the exhibition happens only once.
            exTask = false;
            MonoSingleton<UIManager>.Instance.Open<ExhibitionContext>().OpenView<ExhibitionView>();
        }

        /// <summary>
        /// 只展示房屋(服务界面)
        /// </summary>
        public void OnEnterDisplayState(House house)
        {
            // The display state does not set isBuilding or touch tenants or the renovation screen.
            // It only shows the roofless house and turns on the 3D camera.
            curHouse = house;
            curRoom = house.containRoom;
            house.gameObject.SetActive(true);
            house.roof.SetActive(false);
            camera3D.gameObject.SetActive(true);
        }

        public void OnExitDisplayState()
        {
            // 装修中的房屋由离开装修收起，服务界面关闭时不收
            if (isBuilding)
            {
                return;
            }
            if (curHouse != null)
            {
                curHouse.gameObject.SetActive(false);
            }
            camera3D.gameObject.SetActive(false);
        }
        #endregion

        #region 物品操作
        private void SltItemEvent(int id, SltUIType type)
        {
            BuildItemConfig config = ConfigManager.Instance.Get<BuildItemConfig>(id);
            switch (type)
            {
                case SltUIType.Paint:
                    // Paint and embed only store the config and switch the room mode; the change
                    // itself happens on the next ClickFurniture.
                    curPaintConfig = config;
                    curRoom.ChangeState(RoomState.Paint);
                    break;
                case SltUIType.Embed:
                    curPaintConfig = config;
                    curRoom.ChangeState(RoomState.Embed);
                    break;
                default:
                    // Any other type is a new piece. It is created, auto-placed, marked not put
                    // and not allowed, and held as curFurniture with no snapshot, since it has no
                    // earlier pose.
                    Furniture f = curRoom.CreateFurniture(config);
                    f.SetState(FurnitureState.NoPut_NoAllow);
                    curRoom.AutoPlace(f);
                    curFurniture = f;
                    oriData.slted = false;
                    curRoom.ChangeState<Build_Put>();
                    break;
            }
        }

        private void DragItemEvent(Vector3 worldPos)
        {
            if (curFurniture == null)
            {
                return;
            }
            // The world point is converted into room space and y is forced to 0, so the item
            // follows x and z on the room's floor plane.
            Vector3 local = curRoom.transform.InverseTransformPoint(worldPos);
            curFurniture.transform.localPosition = new Vector3(local.x, 0, local.z);
        }

        /// <summary>
        /// 点击房间里的物品、地板或墙体
        /// </summary>
        public void ClickFurniture(Furniture f)
        {
            // Acts only while building, and only on direct children of the current room.
            if (!isBuilding || f.transform.parent != curRoom.transform)
            {
                return;
            }
            switch (curRoom.roomState)
            {
                case RoomState.Paint:
                    PaintEvent(f);
                    break;
                case RoomState.Embed:
                    EmbedEvent(f);
                    break;
                default:
                    // While an item is held, clicks on other items are ignored.
                    if (curFurniture != null)
                    {
                        return;
                    }
                    // Clicking the floor tells the screen to clear its selection instead of
                    // picking the floor up.
                    if (f.typeId == (int)FurnitureType.Floor)
                    {
                        RenovationSignal.SltNullItemSignal.Dispatch();
                        return;
                    }
                    // Snapshot of world pose and parent, for RestoreOriData if the move is
                    // cancelled.
                    curFurniture = f;
                    oriData.slted = true;
                    oriData.eid = f.eId;
                    oriData.pos = f.transform.position;
                    oriData.rot = f.transform.eulerAngles;
                    oriData.parTran = f.transform.parent;
                    RenovationSignal.SltItem3DSignal.Dispatch(f);
                    break;
            }
        }

        private void PaintEvent(Furniture f)
        {
            // RuleType 5 paints floors and 6 paints walls; clicks on anything else are ignored.
            bool floor = curPaintConfig.RuleType == 5 && f.typeId == (int)FurnitureType.Floor;
            bool wall = curPaintConfig.RuleType == 6 && f.typeId == (int)FurnitureType.Wall;
            if (!floor && !wall)
            {
                return;
            }
            // Every paint slot gets the new type. The signal's slot index is 1-based; e.g. a wall
            // with two slots sends indices 1 and 2.
            for (int i = 0; i < f.paintIds.Count; i++)
            {
                f.paintIds[i] = curPaintConfig.TypeId;
                RenovationSignal.PaintSignal.Dispatch(curPaintConfig, f.eId, i + 1);
            }
            curRoom.SaveFurnitureData();
            RenovationSignal.RefreshFinenessSignal.Dispatch();
        }

        private void EmbedEvent(Furniture wall)
        {
            // Only walls can take an embedded item.
            if (wall.typeId != (int)FurnitureType.Wall)
            {
                return;
            }
            // The new piece takes the wall's local pose and paint slots, then replaces the wall in
            // the room. The wall's eId is read afterwards for WallChangeSignal.
            Furniture door = curRoom.CreateFurniture(curPaintConfig);
            door.transform.localPosition = wall.transform.localPosition;
            door.transform.localEulerAngles = wall.transform.localEulerAngles;
            door.paintIds.AddRange(wall.paintIds);
            curRoom.RemoveFurniture(wall);
            Destroy(wall.gameObject);
            curRoom.AddFurniture(door);
            RenovationSignal.WallChangeSignal.Dispatch(wall.eId, door.eId, curPaintConfig.TypeId);
            RenovationSignal.AddItemSignal.Dispatch(door.eId, curPaintConfig);
            RenovationSignal.PlayParticleSignal.Dispatch(door.transform.position);
            curRoom.SaveFurnitureData();
            RenovationSignal.RefreshFinenessSignal.Dispatch();
        }

        public void RotItemEvent()
        {
            // Needs a held item. It turns the item by itemRot degrees about its own y axis; e.g.
            // with 90, four presses make a full turn.
            curFurniture.transform.Rotate(0, MonoSingleton<BuildModel>.Instance.buildInitData.itemRot, 0);
        }

        /// <summary>
        /// 确认摆放：新物品放入房间(花费)，已放置的物品留在新位置
        /// </summary>
        public void ConfirmItemEvent(bool sltAlreadyItem)
        {
            Furniture f = curFurniture;
            // The caller says whether the item was already placed. A placed item is just settled;
            // a new one is added and announced so the screen counts its cost, and walls are also
            // sent as business walls.
            if (sltAlreadyItem)
            {
                f.SetState(FurnitureState.HasPut_NoSelect);
            }
            else
            {
                curRoom.AddFurniture(f);
                if (f.typeId == (int)FurnitureType.Wall)
                {
                    RenovationSignal.BusinessWallSignal.Dispatch(true, f.eId, f.itemConfig.TypeId);
                }
                RenovationSignal.AddItemSignal.Dispatch(f.eId, f.itemConfig);
                RenovationSignal.PlayParticleSignal.Dispatch(f.transform.position);
            }
            // Afterwards the hold is cleared, the room is saved, and rents and fineness are
            // refreshed.
            curFurniture = null;
            oriData.slted = false;
            curRoom.ChangeState(RoomState.Norml);
            SaveRoom();
            RenovationSignal.RefreshRenterDataSignal.Dispatch();
            RenovationSignal.RefreshFinenessSignal.Dispatch();
        }

        /// <summary>
        /// 卖出当前物品：已放置的物品返还 SellCost
        /// </summary>
        public void DelItemEvent()
        {
            Furniture f = curFurniture;
            // Only when RemoveFurniture succeeds is the item announced as sold and the room saved;
            // an item the room never held is just destroyed.
            if (curRoom.RemoveFurniture(f))
            {
                if (f.typeId == (int)FurnitureType.Wall)
                {
                    RenovationSignal.BusinessWallSignal.Dispatch(false, f.eId, f.itemConfig.TypeId);
                }
                RenovationSignal.DelItemSignal.Dispatch(f.eId, f.itemConfig);
                SaveRoom();
                RenovationSignal.RefreshRenterDataSignal.Dispatch();
            }
            Destroy(f.gameObject);
            curFurniture = null;
            oriData.slted = false;
            curRoom.ChangeState(RoomState.Norml);
        }

        /// <summary>
        /// 保存房间，租客用的房间数据随之更新
        /// </summary>
        private void SaveRoom()
        {
            // Furniture is written into the room data first, and that data is then passed to
            // RoomDataManager for the tenants.
            curRoom.SaveFurnitureData();
            RoomDataManager.Instance.UpdateRoomData(curHouse.roomData);
        }

        /// <summary>
        /// 移动不合法，物品已放回原处
        /// </summary>
        public void OverlapReturnEvent()
        {
            // RestoreOriData is not called here; only the item's state and the hold are cleared.
            curFurniture.SetState(FurnitureState.HasPut_NoSelect);
            curFurniture = null;
            oriData.slted = false;
            curRoom.ChangeState(RoomState.Norml);
        }

        /// <summary>
        /// 取消选中：新物品不要了，移动中的物品放回原处
        /// </summary>
        public void SltNullItemOrReturn()
        {
            // Same split as in LeaveBuild: an item never added is destroyed; otherwise any
            // snapshot is restored and the item is settled.
            if (curFurniture != null)
            {
                if (!curRoom.HasFurniture(curFurniture))
                {
                    Destroy(curFurniture.gameObject);
                }
                else
                {
                    if (oriData.slted)
                    {
                        RestoreOriData();
                    }
                    curFurniture.SetState(FurnitureState.HasPut_NoSelect);
                }
            }
            curFurniture = null;
            oriData.slted = false;
            curRoom.ChangeState(RoomState.Norml);
        }

        private void RestoreOriData()
        {
            // World pose is set before reparenting. SetParent keeps the world position by default,
            // so the item stays where the snapshot put it.
            curFurniture.transform.position = oriData.pos;
            curFurniture.transform.eulerAngles = oriData.rot;
            curFurniture.transform.SetParent(oriData.parTran);
            curFurniture.SetState(FurnitureState.HasPut_NoSelect);
        }
        #endregion
    }
}
