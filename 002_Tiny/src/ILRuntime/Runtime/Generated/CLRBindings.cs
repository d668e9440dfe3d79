/*
 * Gathers the generated binding registrations into one Initialize call, and hands that call to
 * CLRBindingUtils before the first scene loads. Initialize passes the given AppDomain to each
 * binding's Register in turn. It then looks up the Vector3 value-type binder and caches it in a
 * static field. Shutdown clears that cache, so the field is null before Initialize runs and again
 * after Shutdown.
 */
using System;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.Runtime.CLRBinding;
using ILRuntime.Runtime.Enviorment;
using UnityEngine;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Generated
{
    internal class CLRBindings
    {
        /// <summary>
        /// Typed Vector3 binder taken from the domain's CLRType at the end of Initialize, so
        /// readers can use it without looking it up on every call.
        /// </summary>
        internal static ValueTypeBinder<Vector3> s_UnityEngine_Vector3_Binding_Binder;

        /// <summary>
        /// Unity invokes this static method before the first scene loads, so Initialize is handed
        /// over before any scene scripts run.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void RegisterBindingAction()
        {
            // Passes Initialize as a callback instead of calling it, because the AppDomain it
            // needs is supplied by whoever later invokes the registered action.
            CLRBindingUtils.RegisterBindingAction(Initialize);
        }

        /// <summary>
        /// Registers all CLR bindings with the script domain.
        /// </summary>
        public static void Initialize(AppDomain app)
        {
            // Each Register call adds the bindings for one type or generic instantiation to app;
            // the list is a flat sequence with no branching, so every entry runs each time
            // Initialize is called.
            Tiny_Config_ConfigManager_Binding.Register(app);
            Tiny_Battle_BattleServerSignal_Binding.Register(app);
            Tiny_Gamelogic_ActivitySignal_Binding.Register(app);
            ProtoVO_S2CActivitys_Binding.Register(app);
            Tiny_Gamelogic_TaskSysManager_Binding.Register(app);
            Tiny_Gamelogic_TaskData_Binding.Register(app);
            ProtoVO_S2CEnterActivity_Binding.Register(app);
            Tiny_Utility_MonoSingleton_1_MessageManager_Binding.Register(app);
            Tiny_MessageManager_Binding.Register(app);
            Tiny_Utility_MonoSingleton_1_UIManager_Binding.Register(app);
            ProtoVO_S2CQuestRefreshAnswer_Binding.Register(app);
            Tiny_Config_ActivityConfig_Binding.Register(app);
            Tiny_Config_RentTenantConfig_Binding.Register(app);
            Tiny_Battle_Tenant2D_Binding.Register(app);
            QPathFinder_Node_Binding.Register(app);
            Tiny_Gamelogic_ActivityData_Binding.Register(app);
            Tiny_Gamelogic_TenantActivityTip_Binding.Register(app);
            Tiny_Gamelogic_TipSignal_Binding.Register(app);
            // Long names like this one describe a nested generic type, here the enumerator of a
            // Dictionary<string, MonoBehaviourAdapter.Adaptor> value collection.
            System_Collections_Generic_Dictionary_2_String_MonoBehaviourAdapter_Binding_Adaptor_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            Tiny_Config_BuildingBaseConfig_Binding.Register(app);
            Tiny_Utility_MonoSingleton_1_BuildManager_Binding.Register(app);
            Tiny_BuildManager_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_ILTypeInstance_Binding.Register(app);
            Tiny_Utility_CountDown_Binding.Register(app);
            ProtoVO_TenantDemand_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingUpgradeConfig_Binding.Register(app);
            Tiny_Config_BuildingUpgradeConfig_Binding.Register(app);
            Tiny_Config_RentRequireConfig_Binding.Register(app);
            Tiny_Utility_MonoSingleton_1_GameManager_Binding.Register(app);
            Tiny_GameManager_Binding.Register(app);
            Tiny_Gamelogic_HelperSignal_Binding.Register(app);
            Tiny_Gamelogic_GameData_Binding.Register(app);
            Tiny_Config_SkipConfigData_Binding.Register(app);
            Tiny_ModuleUnlockManager_Binding.Register(app);
            Tiny_Gamelogic_BusinessManager_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingDecorationConfig_Binding.Register(app);
            Tiny_Config_BuildingDecorationConfig_Binding.Register(app);
            Tiny_Gamelogic_TechnologyContext_Binding.Register(app);
            Tiny_Config_ItemConfig_Binding.Register(app);
            ProtoVO_ServiceData_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingServiceLevelUpConfig_Binding.Register(app);
            Tiny_Config_BuildingServiceLevelUpConfig_Binding.Register(app);
            Tiny_House_Binding.Register(app);
            Tiny_Furniture_Binding.Register(app);
            Tiny_Utility_MonoSingleton_1_AdManager_Binding.Register(app);
            Tiny_Config_BuildingUpgradeDecConfig_Binding.Register(app);
            Tiny_Config_RentDialogConfig_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingDecorationConfig_Binding_ValueCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingDecorationConfig_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingUpgradeDecConfig_Binding.Register(app);
            Tiny_Battle_BattlesSignal_Binding.Register(app);
            Tiny_Gamelogic_GuideSignal_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingBaseConfig_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            Tiny_Battle_MoveInfo_Binding.Register(app);
            Tiny_Utility_MonoSingleton_1_AppController_Binding.Register(app);
            Tiny_Gamelogic_TenantDataManager2_Binding.Register(app);
            Tiny_Gamelogic_TaskSignal_Binding.Register(app);
            Tiny_Gamelogic_HelperData_Binding.Register(app);

            // The cast throws if the domain returns something other than a CLRType for Vector3.
            CLRType vector3Type = (CLRType)app.GetType(typeof(Vector3));
            // The as-cast yields null when the type has no binder or one of another kind, so
            // readers of the field must allow for null.
            s_UnityEngine_Vector3_Binding_Binder = vector3Type.ValueTypeBinder as ValueTypeBinder<Vector3>;
        }

        /// <summary>
        /// Releases the cached value type binders.
        /// </summary>
        public static void Shutdown(AppDomain app)
        {
            // Only the static cache is reset; app is not used here.
            s_UnityEngine_Vector3_Binding_Binder = null;
        }
    }
}
