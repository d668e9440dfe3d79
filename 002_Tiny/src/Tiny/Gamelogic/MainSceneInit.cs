/*
 * Starts the main scene's entity systems. On Start it initializes EcsManager, registers the tenant
 * view, state and behaviour systems, the way entity systems and the rent system, then initializes
 * way entity data. Each frame it updates tenants, then houses, then all systems with the frame's
 * delta time.
 */
using UnityEngine;
using Tiny.SimpleECS;

namespace Tiny.Gamelogic
{
    public class MainSceneInit : MonoBehaviour
    { 
        private void Start()
        {
            // Init runs before every AddSystem, so each system is registered on an initialized
            // manager.
            EcsManager.Instance.Init(50);

            // Systems are added in this order: views, the tenant state systems,
            // TenantBehaviourSystem, the way entity systems, then TenantRentSystem.
            EcsManager.Instance.AddSystem<TenantViewSystem>();
            EcsManager.Instance.AddSystem<TenantHeadViewSystem>();
            EcsManager.Instance.AddSystem<TenantFootViewSystem>();
            #region 房客状态
            EcsManager.Instance.AddSystem<TenantClipSystem>();
            EcsManager.Instance.AddSystem<TenantWalkSystem>();
            EcsManager.Instance.AddSystem<TenantIdleSystem>();
            EcsManager.Instance.AddSystem<TenantBathubDownSystem>();
            EcsManager.Instance.AddSystem<TenantBathtuingSystem>();
            EcsManager.Instance.AddSystem<TenantBathtubUpSystem>();
            EcsManager.Instance.AddSystem<TenantFoodWalkSystem>();
            EcsManager.Instance.AddSystem<TenantIceboxFoodSystem>();
            EcsManager.Instance.AddSystem<TenantLookingSystem>();
            EcsManager.Instance.AddSystem<TenantPianoDownSystem>();
            EcsManager.Instance.AddSystem<TenantPianoingSystem>();
            EcsManager.Instance.AddSystem<TenantPianoUpSystem>();
            EcsManager.Instance.AddSystem<TenantRuningSystem>();
            EcsManager.Instance.AddSystem<TenantRunMachineSystem>();
            EcsManager.Instance.AddSystem<TenantRunStopSystem>();
            EcsManager.Instance.AddSystem<TenantSitDownEatSystem>();
            EcsManager.Instance.AddSystem<TenantSitDownSystem>();
            EcsManager.Instance.AddSystem<TenantSittingSystem>();
            EcsManager.Instance.AddSystem<TenantSleepGetupSystem>();
            EcsManager.Instance.AddSystem<TenantSleepGotoBedSystem>();
            EcsManager.Instance.AddSystem<TenantSleepingSystem>();
            EcsManager.Instance.AddSystem<TenantStandUpSystem>();
            EcsManager.Instance.AddSystem<TenantWCDownSystem>();
            EcsManager.Instance.AddSystem<TenantWCingSystem>();
            EcsManager.Instance.AddSystem<TenantWCUpSystem>();
            EcsManager.Instance.AddSystem<TenantPhonePlayingSystem>();
            EcsManager.Instance.AddSystem<TenantPhoneStopSystem>();
            EcsManager.Instance.AddSystem<TenantPhoneCallingSystem>();
            EcsManager.Instance.AddSystem<TenantPhoneTakeSystem>();
            EcsManager.Instance.AddSystem<TenantWanderSystem>();
            EcsManager.Instance.AddSystem<TenantBehaviourSystem>();
            #endregion
            EcsManager.Instance.AddSystem<WayEntityViewSystem>();
            EcsManager.Instance.AddSystem<WayEntityClipSystem>();
            EcsManager.Instance.AddSystem<WayEntityIdleSystem>();
            EcsManager.Instance.AddSystem<WayEntityWalkSystem>();

            EcsManager.Instance.AddSystem<TenantRentSystem>();
            // Way entity data is initialized only after all systems are registered.
            WayEntityDataManager.Instance.InitData();
        }
        private void Update()
        {
            // Tenant and house data are updated before the systems, so the systems see this
            // frame's data within the same Update.
            TenantDataManager.Instance.UpdateTenant();
            // Houses and systems receive Time.deltaTime; UpdateTenant is called without a time
            // argument.
            HouseDataManager.Instance.UpdateHouse(Time.deltaTime);
            EcsManager.Instance.UpdateSystem(Time.deltaTime);
        }
    }
}
