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
        internal static ValueTypeBinder<Vector3> s_UnityEngine_Vector3_Binding_Binder;

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void RegisterBindingAction()
        {
            CLRBindingUtils.RegisterBindingAction(Initialize);
        }

        /// <summary>
        /// Registers all CLR bindings with the script domain.
        /// </summary>
        public static void Initialize(AppDomain app)
        {
            Tiny_Singleton_1_ConfigManager_Binding.Register(app);
            Tiny_Config_ConfigManager_Binding.Register(app);
            strange_extensions_signal_impl_Signal_Binding.Register(app);
            Tiny_Singleton_1_NetManager_Binding.Register(app);
            Tiny_Network_NetManager_Binding.Register(app);
            Tiny_Battle_BattleServerSignal_Binding.Register(app);
            strange_extensions_signal_impl_Signal_1_Int32_Binding.Register(app);
            Tiny_Gamelogic_ActivitySignal_Binding.Register(app);
            strange_extensions_signal_impl_Signal_3_Int32_Action_Action_Binding.Register(app);
            Tiny_Network_ProtoUtil_Binding.Register(app);
            ProtoVO_S2CActivitys_Binding.Register(app);
            System_Collections_Generic_List_1_ActivityInfo_Binding.Register(app);
            System_Collections_Generic_List_1_ActivityInfo_Binding_Enumerator_Binding.Register(app);
            ProtoVO_ActivityInfo_Binding.Register(app);
            strange_extensions_signal_impl_Signal_2_Int32_Int32_Binding.Register(app);
            System_IDisposable_Binding.Register(app);
            Tiny_Singleton_1_TaskSysManager_Binding.Register(app);
            Tiny_Gamelogic_TaskSysManager_Binding.Register(app);
            Tiny_Gamelogic_TaskData_Binding.Register(app);
            ProtoVO_C2SEnterActivity_Binding.Register(app);
            ProtoVO_S2CEnterActivity_Binding.Register(app);
            Tiny_Utility_MonoSingleton_1_MessageManager_Binding.Register(app);
            Tiny_MessageManager_Binding.Register(app);
            Tiny_Utility_MonoSingleton_1_UIManager_Binding.Register(app);
            Tiny_UIFrame_UIManager_Binding.Register(app);
            Tiny_UIFrame_ContextBase_1_HomeExpoContext_Binding.Register(app);
            Tiny_UIFrame_UnityGuiView_1_HomeExpoModel_Binding.Register(app);
            ProtoVO_C2SQuestRefreshAnswer_Binding.Register(app);
            ProtoVO_S2CQuestRefreshAnswer_Binding.Register(app);
            ProtoVO_ResultData_Binding.Register(app);
            UnityEngine_Debug_Binding.Register(app);
            ProtoVO_QuestData_Binding.Register(app);
            System_Text_Encoding_Binding.Register(app);
            System_Collections_Generic_List_1_TaskData_Binding.Register(app);
            System_Collections_Generic_List_1_Int32_Binding.Register(app);
            Tiny_Config_ActivityConfig_Binding.Register(app);
            System_Int32_Binding.Register(app);
            MonoEngine_MonoSingleton_1_BattleManager_Binding.Register(app);
            Tiny_Battle_BattleManager_Binding.Register(app);
            Tiny_Config_RentTenantConfig_Binding.Register(app);
            MonoEngine_MonoSingleton_1_AIManager_Binding.Register(app);
            Tiny_Battle_AIManager_Binding.Register(app);
            Tiny_Asset_ResourceLoader_Binding.Register(app);
            UnityEngine_GameObject_Binding.Register(app);
            strange_extensions_signal_impl_Signal_3_Tenant2D_ActivityConfig_Int32_Binding.Register(app);
            System_Char_Binding.Register(app);
            System_String_Binding.Register(app);
            Tiny_Battle_Tenant2D_Binding.Register(app);
            UnityEngine_Component_Binding.Register(app);
            QPathFinder_Node_Binding.Register(app);
            UnityEngine_Transform_Binding.Register(app);
            Tiny_Singleton_1_ActivityData_Binding.Register(app);
            Tiny_Gamelogic_ActivityData_Binding.Register(app);
            System_Collections_Generic_List_1_TenantActivityTip_Binding.Register(app);
            System_Collections_Generic_List_1_TenantActivityTip_Binding_Enumerator_Binding.Register(app);
            Tiny_Gamelogic_TenantActivityTip_Binding.Register(app);
            Tiny_Gamelogic_ConfirmDoubleData_Binding.Register(app);
            Tiny_Gamelogic_TipSignal_Binding.Register(app);
            strange_extensions_signal_impl_Signal_1_ConfirmDoubleData_Binding.Register(app);
            System_Action_Binding.Register(app);
            System_Object_Binding.Register(app);
            EventTriggerListenerPlus_Binding.Register(app);
            strange_extensions_signal_impl_Signal_1_String_Binding.Register(app);
            UnityEngine_UI_Text_Binding.Register(app);
            UnityEngine_UI_Image_Binding.Register(app);
            Tiny_Timers_vp_TimeUtility_Binding.Register(app);
            System_Reflection_MemberInfo_Binding.Register(app);
            System_Type_Binding.Register(app);
            UnityEngine_Object_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_MonoBehaviourAdapter_Binding_Adaptor_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_MonoBehaviourAdapter_Binding_Adaptor_Binding_ValueCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_MonoBehaviourAdapter_Binding_Adaptor_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            UnityEngine_Vector2_Binding.Register(app);
            UnityEngine_RectTransform_Binding.Register(app);
            Tiny_Config_BuildingBaseConfig_Binding.Register(app);
            Tiny_UIFrame_ContextBase_1_MainCityTopContext_Binding.Register(app);
            Tiny_Utility_MonoSingleton_1_BuildManager_Binding.Register(app);
            Tiny_BuildManager_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding.Register(app);
            ProtoVO_FurnitureData_Binding.Register(app);
            MonoEngine_MonoSingleton_1_BattleModel_Binding.Register(app);
            System_Collections_Generic_List_1_FurnitureData_Binding.Register(app);
            Tiny_Battle_BattleModel_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_ILTypeInstance_Binding.Register(app);
            Tiny_Utility_Singleton_1_CountDown_Binding.Register(app);
            Tiny_Utility_CountDown_Binding.Register(app);
            ProtoVO_DemandDetail_Binding.Register(app);
            ProtoVO_TenantDemand_Binding.Register(app);
            System_Collections_Generic_List_1_DemandDetail_Binding.Register(app);
            System_Collections_Generic_List_1_BusinessBuildingData_Binding.Register(app);
            PopupBoxManager_Binding.Register(app);
            ProtoVO_BusinessBuildingData_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingUpgradeConfig_Binding.Register(app);
            Tiny_Config_BuildingUpgradeConfig_Binding.Register(app);
            System_Collections_Generic_List_1_TenantDemand_Binding.Register(app);
            System_Collections_Generic_List_1_TenantDemand_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_List_1_DemandDetail_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_RunTimeData_Binding.Register(app);
            UnityEngine_Vector3_Binding.Register(app);
            UnityEngine_Color_Binding.Register(app);
            UnityEngine_UI_Graphic_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_RentRequireConfig_Binding.Register(app);
            Tiny_Config_RentRequireConfig_Binding.Register(app);
            ComponentExtensions_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_RentTenantConfig_Binding.Register(app);
            Tiny_Utility_MonoSingleton_1_GameManager_Binding.Register(app);
            Tiny_GameManager_Binding.Register(app);
            System_Collections_Generic_List_1_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding_ValueCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_ILTypeInstance_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            Tiny_Gamelogic_HelperSignal_Binding.Register(app);
            strange_extensions_signal_impl_Signal_2_Boolean_Dictionary_2_Int32_Transform_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingBaseConfig_Binding.Register(app);
            Tiny_AudioManager_Binding.Register(app);
            Tiny_Singleton_1_GameData_Binding.Register(app);
            Tiny_Gamelogic_GameData_Binding.Register(app);
            Tiny_Singleton_1_ModuleUnlockManager_Binding.Register(app);
            Tiny_Config_SkipConfigData_Binding.Register(app);
            Tiny_ModuleUnlockManager_Binding.Register(app);
            Tiny_Singleton_1_BusinessManager_Binding.Register(app);
            Tiny_Gamelogic_BusinessManager_Binding.Register(app);
            strange_extensions_signal_impl_Signal_4_Int32_Int32_Action_String_Binding.Register(app);
            System_Collections_Generic_List_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            Tiny_Utility_ScreenMask_Binding.Register(app);
            strange_extensions_signal_impl_Signal_2_Boolean_Int32_Binding.Register(app);
            UnityEngine_Material_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Boolean_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingDecorationConfig_Binding.Register(app);
            Tiny_Config_BuildingDecorationConfig_Binding.Register(app);
            System_Collections_Generic_List_1_ApartmentData_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_List_1_BuildingDecorationConfig_Binding.Register(app);
            System_Collections_Generic_List_1_BuildingDecorationConfig_Binding.Register(app);
            System_Collections_Generic_List_1_Int32_Binding_Enumerator_Binding.Register(app);
            ProtoVO_ApartmentData_Binding.Register(app);
            Tiny_Tools_Binding.Register(app);
            System_Collections_Generic_List_1_BuildingDecorationConfig_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_List_1_FurnitureData_Binding_Enumerator_Binding.Register(app);
            Tiny_Utility_RunTimeData_Binding.Register(app);
            Tiny_UIFrame_ContextBase_1_TechnologyContext_Binding.Register(app);
            Tiny_Gamelogic_TechnologyContext_Binding.Register(app);
            System_DateTime_Binding.Register(app);
            System_TimeZone_Binding.Register(app);
            System_TimeSpan_Binding.Register(app);
            System_Collections_Generic_Stack_1_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_ItemConfig_Binding.Register(app);
            Tiny_Config_ItemConfig_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Transform_Binding.Register(app);
            ProtoVO_ServiceData_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingServiceLevelUpConfig_Binding.Register(app);
            Tiny_Config_BuildingServiceLevelUpConfig_Binding.Register(app);
            UnityEngine_Renderer_Binding.Register(app);
            System_Collections_Generic_Stack_1_Effect_ExpendMaterial_Binding.Register(app);
            Tiny_Gamelogic_Effect_ExpendMaterial_Binding.Register(app);
            System_Collections_Generic_List_1_Effect_ExpendMaterial_Binding.Register(app);
            Tiny_House_Binding.Register(app);
            MainCameraController_Binding.Register(app);
            Tiny_Room_Binding.Register(app);
            System_Collections_Generic_List_1_Furniture_Binding.Register(app);
            System_Collections_Generic_List_1_Furniture_Binding_Enumerator_Binding.Register(app);
            Tiny_Furniture_Binding.Register(app);
            ProtoVO_PlayerInfo_Binding.Register(app);
            Tiny_Utility_MonoSingleton_1_AdManager_Binding.Register(app);
            Tiny_AdManager_Binding.Register(app);
            System_Collections_Generic_List_1_GameObject_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_List_1_BuildingUpgradeDecConfig_Binding.Register(app);
            System_Collections_Generic_List_1_BuildingUpgradeDecConfig_Binding.Register(app);
            System_Collections_Generic_List_1_BuildingUpgradeDecConfig_Binding_Enumerator_Binding.Register(app);
            Tiny_Config_BuildingUpgradeDecConfig_Binding.Register(app);
            System_Collections_Generic_List_1_Effect_ExpendMaterial_Binding_Enumerator_Binding.Register(app);
            UnityEngine_UI_ScrollRect_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_RentDialogConfig_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_RentDialogConfig_Binding_ValueCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_RentDialogConfig_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            Tiny_Config_RentDialogConfig_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingDecorationConfig_Binding_ValueCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingDecorationConfig_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingUpgradeDecConfig_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingUpgradeDecConfig_Binding_ValueCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingUpgradeDecConfig_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_ILTypeInstance_Binding.Register(app);
            strange_extensions_signal_impl_Signal_4_Int32_Int32_Int32_Int32_Binding.Register(app);
            strange_extensions_signal_impl_Signal_3_Int32_Int32_List_1_ServiceData_Binding.Register(app);
            strange_extensions_signal_impl_Signal_2_ServiceData_Boolean_Binding.Register(app);
            Tiny_Battle_BattlesSignal_Binding.Register(app);
            Tiny_Gamelogic_GuideSignal_Binding.Register(app);
            strange_extensions_signal_impl_Signal_1_Transform_Binding.Register(app);
            Tiny_Singleton_1_SignalManager_Binding.Register(app);
            Tiny_SignalManager_Binding.Register(app);
            Tiny_UIFrame_ContextBase_1_MainCityContext_Binding.Register(app);
            Tiny_UIFrame_ContextBase_1_MapContext_Binding.Register(app);
            UnityEngine_EventSystems_EventTrigger_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingBaseConfig_Binding_ValueCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_BuildingBaseConfig_Binding_ValueCollection_Binding_Enumerator_Binding.Register(app);
            Tiny_Singleton_1_EffectManager_Binding.Register(app);
            Tiny_Gamelogic_EffectManager_Binding.Register(app);
            Tiny_Battle_MoveInfo_Binding.Register(app);
            Tiny_Utility_MonoSingleton_1_AppController_Binding.Register(app);
            Tiny_AppController_Binding.Register(app);
            Tiny_Singleton_1_TenantDataManager2_Binding.Register(app);
            Tiny_Gamelogic_TenantDataManager2_Binding.Register(app);
            Tiny_Gamelogic_TaskSignal_Binding.Register(app);
            strange_extensions_signal_impl_Signal_2_DevelopTaskType_Int32_Binding.Register(app);
            UnityEngine_Random_Binding.Register(app);
            UnityEngine_Time_Binding.Register(app);
            UnityEngine_Mathf_Binding.Register(app);
            System_Collections_Generic_List_1_BusinessBuildingData_Binding_Enumerator_Binding.Register(app);
            Tiny_Gamelogic_HelperData_Binding.Register(app);
            strange_extensions_signal_impl_Signal_1_Boolean_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Int32_Binding.Register(app);
            LitJson_JsonMapper_Binding.Register(app);
            System_Diagnostics_Stopwatch_Binding.Register(app);
            System_Boolean_Binding.Register(app);
            UnityEngine_Quaternion_Binding.Register(app);
            CoroutineDemo_Binding.Register(app);
            UnityEngine_WaitForSeconds_Binding.Register(app);
            System_NotSupportedException_Binding.Register(app);
            CLRBindingTestClass_Binding.Register(app);
            TestClassBase_Binding.Register(app);
            TestDelegateMethod_Binding.Register(app);
            TestDelegateFunction_Binding.Register(app);
            System_Action_1_String_Binding.Register(app);
            DelegateDemo_Binding.Register(app);
            TestDelegate_Binding.Register(app);
            System_Threading_Monitor_Binding.Register(app);
            System_Activator_Binding.Register(app);

            CLRType vector3Type = (CLRType)app.GetType(typeof(Vector3));
            s_UnityEngine_Vector3_Binding_Binder = vector3Type.ValueTypeBinder as ValueTypeBinder<Vector3>;
        }

        /// <summary>
        /// Releases the cached value type binders.
        /// </summary>
        public static void Shutdown(AppDomain app)
        {
            s_UnityEngine_Vector3_Binding_Binder = null;
        }
    }
}
