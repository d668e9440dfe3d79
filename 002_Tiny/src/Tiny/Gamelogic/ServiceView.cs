/*
 * Registers a context that loads the ServiceView resource onto the bottom UI layer. It also
 * defines an empty model and a view whose setup is handed to a hot-fix script entry point when the
 * view wakes.
 */
using System;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 开始场景的上下文
    /// </summary>
    public class ServiceContext : ContextBase<ServiceContext>,IContext
    {
        protected override string resourceskey { get { return "ServiceView"; } }
        protected override Type viewType { get { return typeof(ServiceView); } }
        protected override UILayer canvasLayer { get { return UILayer.UIBottom; } }        
    }

    /// <summary>
    /// 开始场景的视图模型
    /// </summary>
    public class ServiceModel : ViewModelBase
    {
    }

    /// <summary>
    /// 开始场景视图
    /// </summary>
    public class ServiceView : UnityGuiView<ServiceModel>
    {
        protected override void Awake()
        {
            base.Awake();

            // Runs after the base setup. It calls the script method InitServiceView on
            // MainEntrance with a null instance, passing the view's context as the only argument.
            Singleton<ILRuntimeManager>.Instance.appdomain.Invoke("HotFix_Project.MainEntrance", "InitServiceView", null, context);
        }
    }
}
