/*
 * Brings the player into the main city. On entry it requests chest and trade data. If the
 * MainCity_Test scene is already active, it sets up the city managers at once. Otherwise it runs a
 * coroutine on the state owner that fetches room data for every owned house, waits for all of it,
 * loads that scene, and then sets up the managers, HUD, music and the enter signal. On leave it
 * resets the city views, closes the city UI contexts and disposes the session data managers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Tiny.Asset;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Fsm;
using Tiny.Gamelogic;
using Tiny.SimpleECS;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;

namespace Tiny
{
    public class MainCityState:FsmState<GameManager>
    {

        protected internal override void OnInit(IFsm<GameManager> fsm)
        {
            base.OnInit(fsm);
        }

        ResourceLoader loader = new ResourceLoader();

        protected internal override void OnEnter(IFsm<GameManager> fsm)
        {
            base.OnEnter(fsm);
            Debug.Log("进入主场景状态");
            ChestManager.Instance.RequestChestData();
            BusinessManager.Instance.RequestTradeData();
            // The active scene picks the path. With MainCity_Test already loaded, setup runs at
            // once in this branch, which also builds way-entity data. Only the coroutine path sets
            // up the HUD, plays music and dispatches onEnterMainCitySignal.
            if (SceneManager.GetActiveScene().name != "MainCity_Test")
            {
                fsm.Owner.StartCoroutine(OnReqRoomDataAndWaitLoadScene(fsm));
            }
            else
            {
                MonoSingleton<MainCityManager>.Instance.Init();
                // Any current house still set is cleared, so the city starts with none selected.
                if (MonoSingleton<MainCityManager>.Instance.curHouse != null)
                {
                    MonoSingleton<MainCityManager>.Instance.curHouse = null;
                }
                RoomDataManager.Instance.InitData();
                // Both paths calculate rent from playerInfo.offlineTime before calling
                // ShowOfflineRentTips.
                HouseDataManager.Instance.CalculateOfflineRent(GameData.Instance.playerInfo.offlineTime);
                HouseDataManager.Instance.ShowOfflineRentTips();
                WayEntityDataManager.Instance.CreateData();
            }
        }

        IEnumerator OnReqRoomDataAndWaitLoadScene(IFsm<GameManager> fsm)
        {
            // The keys are copied into a list, so the requests and the completion check use one
            // fixed set of house ids. Requests are spaced 0.1 s apart, so 5 owned houses take at
            // least 0.5 s before polling starts.
            List<int> houseList = new List<int>(HouseDataManager.Instance.MyHouses.Keys);
            Debug.LogWarning("已拥有的房子数量=" + houseList.Count);
            for (int i = 0; i < houseList.Count; i++)
            {
                var buildId = houseList[i];
                BuildModel.Instance.ReqRoomData(buildId, false);
                yield return new WaitForSeconds(0.1f);
            }

            while (true)
            {
                // Yielding a plain value waits one frame, so this polls once per frame until
                // BuildModel reports room data for every id in the list.
                if (BuildModel.Instance.HasNetLoadAllRoom(houseList))
                    break;
                yield return 1;
            }


            // Single mode replaces the loaded scenes, and the coroutine resumes only after the
            // load completes, so everything below runs in the new scene.
            yield return Addressables.LoadSceneAsync("MainCity_Test", loadMode: LoadSceneMode.Single);

            Debug.LogWarning("当前场景：" + SceneManager.GetActiveScene().name);
            MonoSingleton<MainCityManager>.Instance.Init();
            RoomDataManager.Instance.InitData();
            HouseDataManager.Instance.CalculateOfflineRent(GameData.Instance.playerInfo.offlineTime);
            HouseDataManager.Instance.ShowOfflineRentTips();
            //实例化HUD
            MonoSingleton<HudManager>.Instance.Init();

            AudioManager.Instance.PlayBg("bg_main");

            
            // Dispatched last, after the managers, HUD and background music are set up.
            fsm.Owner.onEnterMainCitySignal.Dispatch();
        }


        protected internal override void OnUpdate(IFsm<GameManager> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
        }

        protected internal override void OnLeave(IFsm<GameManager> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
            // Teardown order: scene houses are deactivated and the city state reset to
            // MainCityIdle, then the UI contexts close, then the HUD is cleared and the data
            // managers are disposed last.
            MonoSingleton<MainCityManager>.Instance.DisActiveAllHouse();
            MonoSingleton<MainCityManager>.Instance.Enter(MainCityStateEnum.MainCityIdle);
            TenantDataManager.Instance.DeleteMyTenantView();
            MonoSingleton<UIManager>.Instance.Close<MainCityContext>(true, true);
            MonoSingleton<UIManager>.Instance.Close<MainCityTopContext>(true, true);
            MonoSingleton<UIManager>.Instance.Close<ChestContext>(true, true);
            MonoSingleton<UIManager>.Instance.Close<TechnologyContext>(false, true);
            MonoSingleton<UIManager>.Instance.Close<TenantContext>(true, true);
            MonoSingleton<UIManager>.Instance.Close<MessageContext>(true, true);
            MonoSingleton<UIManager>.Instance.Close<TaskContext>(true, true);
            MonoSingleton<UIManager>.Instance.Close<HomeExpoContext>(true, true);
            MonoSingleton<UIManager>.Instance.Close<PopupBoxContext>(true, true);
            MonoSingleton<HudManager>.Instance.Clear();
            HomeExpoDataManager.Instance.Dispose();
            HouseDataManager.Instance.Dispose();
            TenantDataManager.Instance.Dispose();
            WayEntityDataManager.Instance.Dispose();
        }
    }
}
