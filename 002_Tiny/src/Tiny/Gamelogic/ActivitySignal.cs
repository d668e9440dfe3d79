/*
 * Declares static strange signals for activity code: requests for activity times, a confirm
 * window, adding and removing activity tenants, and activity start. Being static fields, each
 * signal is one instance shared across the program, so a listener added anywhere hears every
 * dispatch of that signal.
 */
using strange.extensions.signal.impl;

namespace Tiny.Gamelogic
{
    public class ActivitySignal
    {
        #region 前端发起的消息 获取活动时间
        public static Signal RequestActTimeSignal = new Signal();
        public static Signal<string> QuestActTimeSignal = new Signal<string>();//计算答题的时间
        public static Signal<string> ExpoActTimeSignal = new Signal<string>();
        #endregion

        public static Signal<int, System.Action, System.Action> ActivityConfirmWinSignal = new Signal<int, System.Action, System.Action>();



        /// <summary>
        /// 添加活动角色 tenant / 活动poolIndex
        /// </summary>
        public static Signal<Tiny.Battle.Tenant2D, Tiny.Config.ActivityConfig,  int > AddAcitivtyTenantSignal = new Signal<Tiny.Battle.Tenant2D, Tiny.Config.ActivityConfig, int>();

        /// <summary>
        /// 移除活动角色
        /// </summary>
        public static Signal<int> RemoveAcitivtyTenantSignal = new Signal<int>();

        /// <summary>
        /// 活动开始
        /// </summary>
        public static Signal<int, int> StartActivitySignal = new Signal<int, int>();


    }
}
