using UnityEngine;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using Tiny.UIFrame;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    public class HelperSignal
    {
        #region static properties
        /// <summary>
        /// 刷新一键服务的数据
        /// </summary>
        public static Signal RefreshHelperSignal = new Signal();

        /// <summary>
        /// 点击服务需求按钮
        /// 
        /// 收集好ui位置生成的数据给租客设置，显示需求图标
        /// 控制租客的缩放比
        /// 
        /// </summary>
        public static Signal ClickTenantHubSignal = new Signal();

        /// <summary>
        /// 
        /// 关闭租客窗口信号
        /// 
        /// 显示小助手
        /// 关闭其他法宝，如镜头放大，地图镜头跟随等
        /// </summary>
        public static Signal CloseTenantViewSignal = new Signal();

        /// <summary>
        /// 离开服务（完成还是取消）
        /// 
        /// 小助手需要显示自动服务界面
        /// </summary>
        public static Signal LeaveFromTenantViewSignal = new Signal();

        /// <summary>
        /// 服务界面回调
        /// 弹出服务界面 服务开始回调
        /// bool：true 服务界面弹出；false 服务界面关闭
        /// Dictionary：关闭服务界面所需的Dy服务的 
        /// int:服务id
        /// Transform:服务的图片生成的服务进度Hud
        /// </summary>
        public static Signal<bool, Dictionary<int, Transform>> ServiceViewCallbackSignal = new Signal<bool, Dictionary<int, Transform>>();

        /// <summary>
        /// 选择服务
        /// bool选一次还是取消
        /// int服务id
        /// </summary>
        public static Signal<bool,int> SelectServiceSignal = new Signal<bool, int>();

        /// <summary>
        /// 打开建筑、服务等领取界面信号
        /// 每个建筑解锁时都会发信号，传入解锁建筑的transform,服务界面需要
        /// </summary>
        public static Signal<Transform> OpenBuildUnlockSignal = new Signal<Transform>();

        /// <summary>
        /// 租客离开
        /// bool：true 租客离开被移除；false 普通的租期满了
        /// </summary>
        public static Signal<bool> RentOvreSignal = new Signal<bool>();

        public static Signal GetRewardSignal = new Signal();

        /// <summary>
        /// 显示和关闭功法
        /// </summary>
        public static Signal<bool> RevealOrHideSignal = new Signal<bool>();
        #endregion
    }
}
