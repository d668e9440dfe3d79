/*
 * Declares a static signal for exhibition clicks and a context that supplies ContextBase with the
 * ExhibitionView resource key, view type and the middle UI layer. On each UpdatePerSecond call,
 * the context re-dispatches the model's red-dot state on showRedSignal.
 */
using UnityEngine;
using Tiny;
using Tiny.Utility;
using Tiny.Asset;
using Tiny.UIFrame;
using strange.extensions.signal.impl;
using Tiny.Gamelogic;


namespace Tiny.Gamelogic
{
    /// <summary>任务展示信号</summary>
    public class ExhibitionSignal
    {
        /// <summary>
        /// Static, so every subscriber shares this one signal instance.
        /// </summary>
        public static Signal<int> clickExhibition = new Signal<int>();
    }

    /// <summary>任务展示上下文</summary>

    public class ExhibitionContext : ContextBase<ExhibitionContext>, IContext
    {
        public static Signal<bool> showRedSignal = new Signal<bool>();


        protected override string resourceskey { get { return "ExhibitionView"; } }
        protected override System.Type viewType { get { return typeof(ExhibitionView); } }
        protected override UILayer canvasLayer { get { return UILayer.UIMiddle; } }

        /// <summary>
        /// These explicit IContext members forward to this object's own gameObject and transform.
        /// </summary>
        GameObject IContext.gameObject => gameObject;
        Transform IContext.transform => transform;

        protected override void UpdatePerSecond()
        {
            base.UpdatePerSecond();
            // Dispatched on every call, not only when the value changes, so listeners receive
            // repeated values.
            showRedSignal.Dispatch(IsShowRed());
            
        }

        #region 对外方法

        /// <summary>是否显示红点</summary>
        public bool IsShowRed() {
            return GetModel<ExhibitionModel>().IsShowRed();
        }


        #endregion
    }
}
