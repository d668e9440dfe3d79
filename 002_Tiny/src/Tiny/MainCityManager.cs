/*
 * Owner of the main city's state machine (idle, build, look-house): the house the player picked
 * (curHouse, also BuildManager's current house) or wants to buy (curBuyHouse), the houses of the
 * city by id, made from CityBuildingConfig.HouseResource when first asked for, and the camera that
 * looks at them. The machine is made on the first Init or Enter.
 */
using System.Collections.Generic;
using Tiny.Config;
using Tiny.Fsm;
using Tiny.Utility;
using UnityEngine;

namespace Tiny
{
    public class MainCityManager : MonoSingleton<MainCityManager>
    {
        public MainCityStateEnum curMainCityState;
        public House curHouse;
        public House curBuyHouse;
        public MainCameraController cameraController;

        private IFsm<MainCityManager> fsm;
        private readonly Dictionary<int, House> houseDic = new Dictionary<int, House>();

        private void OnDestroy()
        {
            // Skips destroying the FSM when no AppController instance is left.
            if (fsm != null && MonoSingleton<AppController>.Instance != null)
            {
                MonoSingleton<AppController>.Instance.fsmManager.DestroyFsm(fsm);
            }
        }

        /// <summary>
        /// 建出主城的状态机，进入闲置状态
        /// </summary>
        public void Init()
        {
            // The same as Enter(MainCityIdle). It also builds the FSM on the first call.
            Enter(MainCityStateEnum.MainCityIdle);
        }

        private void CreateFsm()
        {
            // The camera is taken from BuildManager only when the FSM is first made, so it stays
            // null until the first Init or Enter.
            cameraController = MonoSingleton<BuildManager>.Instance.cameraCrtl;
            fsm = MonoSingleton<AppController>.Instance.fsmManager.CreateFsm("MainCityManager", this,
                new MainCityIdleState(), new MainCityBuildState(), new LookHouseState());
        }

        public void Enter(MainCityStateEnum state)
        {
            if (state == MainCityStateEnum.LookHouse)
            {
                // 从装修界面开始出租时先离开装修
                MonoSingleton<BuildManager>.Instance.LeaveBuild();
            }
            if (fsm == null)
            {
                CreateFsm();
            }
            switch (state)
            {
                case MainCityStateEnum.Build:
                    fsm.ChangeState<MainCityBuildState>();
                    break;
                case MainCityStateEnum.LookHouse:
                    fsm.ChangeState<LookHouseState>();
                    break;
                // Any other value, MainCityIdle included, goes to the idle state.
                default:
                    fsm.ChangeState<MainCityIdleState>();
                    break;
            }
        }

        #region 房屋
        public House GetHouse(int houseId)
        {
            House house;
            // A cached entry whose object has been destroyed compares equal to null under Unity,
            // so the house is built again and replaces the entry.
            if (!houseDic.TryGetValue(houseId, out house) || house == null)
            {
                CityBuildingConfig config = ConfigManager.Instance.Get<CityBuildingConfig>(houseId);
                house = MonoSingleton<BuildManager>.Instance.CreateHouse(config.HouseResource, true, true);
                // A newly made house is visible only when the city is idle.
                house.gameObject.SetActive(curMainCityState == MainCityStateEnum.MainCityIdle);
                houseDic[houseId] = house;
            }
            return house;
        }

        /// <summary>
        /// 掀开房顶，选中该房屋
        /// </summary>
        public void OpenHouseRoof(int houseId)
        {
            // Puts the previous house's roof back before picking the new one; picking the same id
            // again just hides its roof once more.
            if (curHouse != null)
            {
                curHouse.roof.SetActive(true);
            }
            curHouse = GetHouse(houseId);
            curHouse.roof.SetActive(false);
            MonoSingleton<BuildManager>.Instance.curHouse = curHouse;
        }

        public void ActiveAllHouse()
        {
            // Shows every cached house with its roof. DisActiveAllHouse hides the houses but
            // leaves the roofs as they are.
            foreach (House house in houseDic.Values)
            {
                if (house != null)
                {
                    house.gameObject.SetActive(true);
                    house.roof.SetActive(true);
                }
            }
        }

        public void DisActiveAllHouse()
        {
            foreach (House house in houseDic.Values)
            {
                if (house != null)
                {
                    house.gameObject.SetActive(false);
                }
            }
        }
        #endregion
    }
}
