using System;
using UnityEngine;
using System.Collections.Generic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine.UI;
namespace HotFix_Project
{
    class MainEntrance
    {
        public static float defWidth = 720;
        public static float defHight = 1280;
        /// <summary>
        /// Holds one Context per name passed to InitContext. DesView and DesAllView dispose entries
        /// and take them out.
        /// </summary>
        static readonly Dictionary<string,Context> contextViewDic = new Dictionary<string, Context>();
        /// <summary>
        /// The view name decides the branch by substring. Names containing "Service" get a context
        /// under the bottom canvas with a ServiceView. Otherwise, names containing "Activity" get
        /// one under the middle canvas with an ActivityView. "Service" is tested first, so a name
        /// holding both words takes the service branch.
        /// </summary>
        public static void InitView(string viewName,bool showOrHide)
        {
            ViewBase showView = null;
            if (viewName.Contains("Service"))
            {
                Context cntt=InitContext(viewName,UIManager.Instance.bottomCanvas);
                showView = cntt.AddView<ServiceView>(); 
            }else if(viewName.Contains("Activity"))
            {
                Context cntt=InitContext(viewName, UIManager.Instance.middleCanvas);
                showView = cntt.AddView<ActivityView>();  
            }
            // true shows the view and false hides it.
            if (showOrHide)
                showView.ShowViewEvent();
            else
                showView.HideViewEvent();
        }

        /// <summary>
        /// Unknown names are ignored. A known context is disposed before its entry is removed, so
        /// the registry never holds a disposed context.
        /// </summary>
        public static void DesView(string viewName)
        {
            if (!contextViewDic.ContainsKey(viewName))
                return;
            contextViewDic[viewName].Dispose();
            contextViewDic.Remove(viewName);
        }

        public static void DesAllView()
        {
            // Every context is disposed while iterating, and the dictionary is cleared only
            // afterwards, since removing entries inside the foreach would invalidate the
            // enumerator.
            foreach (var item in contextViewDic)
            {
                item.Value.Dispose();
            }
            contextViewDic.Clear();
        }
        
        public static Context GetContext(string name)
        {
            // Returns null when nothing is registered under the name.
            return contextViewDic.ContainsKey(name)?contextViewDic[name]:null;
        }
        public static Context GetContext(Type type)
        {
            // Only the type's simple name is used, so it must equal the key given to InitContext;
            // a type named ServiceView matches the key "ServiceView".
            string name = type.Name;
            return contextViewDic.ContainsKey(name)?contextViewDic[name]:null;
        }
        public static Context InitContext(String name,Transform root)
        {
            // Repeated calls with the same name return the first context, and its original root is
            // kept.
            if (contextViewDic.ContainsKey(name))
                return contextViewDic[name];
            else
            {
                // "ServiceView" becomes "ServiceContext", and "Activity" becomes
                // "ActivityContext". The dictionary key stays the unchanged name.
                var contextName = name.Contains("View") ? name.Replace("View", "Context") : name + "Context";
                Context contextT=new Context(contextName,root);
                contextViewDic.Add(name,contextT);
                    return contextT;
            }
        }
        public static void JudgeTenantService()
        {
            ServiceJudge.ServiceJudging();
        }
        public static void InitActivityEvent()
        {
            ActivityServer.Instance.EnterMainCityEvent();
        }

        public static void OnRegister()
        {
            ActivityServer.Instance.OnRegister();
            Tiny.Battle.BattleServerSignal.OpenBuildingSignal.AddListener(ServiceServer.OpenBuildingEvent);
            Tiny.Battle.BattleServerSignal.OpenBuildingWithServiceSignal.AddListener(ServiceServer.OpenBuildingWithServiceEvent);
            Tiny.Battle.BattleServerSignal.onTenantOperate.AddListener(ServiceServer.TenantOperateEvent);
            Tiny.Battle.BattleServerSignal.SaveFurnitureCallBackSignal.AddListener(ServiceServer.SaveFurnitureCallBackEvent);
            Tiny.Utility.CountDown.OverServiceSignal.AddListener(ServiceServer.OverServiceEvent);
        }

        /// <summary>
        /// Removes exactly the listeners OnRegister adds, so any handler added there must also be
        /// removed here.
        /// </summary>
        public static void OnDispose()
        {
            ActivityServer.Instance.OnDestroy();
            Tiny.Battle.BattleServerSignal.OpenBuildingSignal.RemoveListener(ServiceServer.OpenBuildingEvent);
            Tiny.Battle.BattleServerSignal.OpenBuildingWithServiceSignal.RemoveListener(ServiceServer.OpenBuildingWithServiceEvent);
            Tiny.Battle.BattleServerSignal.onTenantOperate.RemoveListener(ServiceServer.TenantOperateEvent);
            Tiny.Battle.BattleServerSignal.SaveFurnitureCallBackSignal.RemoveListener(ServiceServer.SaveFurnitureCallBackEvent);
            Tiny.Utility.CountDown.OverServiceSignal.RemoveListener(ServiceServer.OverServiceEvent);
        }
    }
}
