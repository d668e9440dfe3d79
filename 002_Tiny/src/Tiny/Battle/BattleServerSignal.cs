/*
 * Holds the battle scene's event channels as static strange Signal fields, shared by every class
 * that adds listeners or dispatches. BattleManager listens to onInitTenants, onTenantOperate,
 * onCompleteTenant and onBuildUnLock. Since the fields are static, any listener stays attached
 * until it is removed.
 */
using System.Collections.Generic;
using ProtoVO;
using strange.extensions.signal.impl;
using Tiny.Utility;

namespace Tiny.Battle {
	public class BattleServerSignal {
		/// <summary>
		/// The bool is passed to BattleManager.CreatTenants as isCreated and decides whether
		/// tenants play their enter state.
		/// </summary>
		public static Signal<List<TenantDemand>,bool> onInitTenants = new Signal<List<TenantDemand>,bool> ();
		public static Signal<List<BusinessBuildingData>> onCreatBuilds = new Signal<List<BusinessBuildingData>> ();
		public static Signal<List<ApartmentData>> onCreatApartments=new Signal<List<ApartmentData>>();
		//租客状态改变
		//state 0:开始监听 1:服务中 2:服务结束 3:重置监听 4:需求离开(失败)
		public static Signal<int,int, int,int> onTenantOperate=new Signal<int, int,int, int>();
		//客人离开(成功)
		public static Signal<TenantDemand> onCompleteTenant=new Signal<TenantDemand>();
		public static Signal<TenantDemand> onCompleteWithRemoveTenant=new Signal<TenantDemand>();
		//建筑升级 info.house,info.level,info.serviceData
		public static Signal<int,int,List<ServiceData>> onBuildLevelUp=new Signal<int,int,List<ServiceData>>();
		//建筑解锁
		public static Signal<int> onBuildUnLock=new Signal<int>();
		public static Signal<int> OpenBuildingSignal=new Signal<int>();
		public static Signal<int,int> OpenBuildingWithServiceSignal=new Signal<int,int>();
		public static Signal<ServiceData,bool> ProficiencyUpSignal=new Signal<ServiceData,bool>();
		//服务升级了
		public static Signal<ServiceData> onServiceLevelUp=new Signal<ServiceData>();
		public static Signal CloseServiceViewSignal=new Signal();
		//保存家具状态回调
		public static Signal<int> SaveFurnitureCallBackSignal = new Signal<int> ();
		public static Signal<Dictionary<int,List<RunTimeData>>> UpdateTenantInBuildingSignal=new Signal<Dictionary<int, List<RunTimeData>>> ();
		public static Signal<bool> ServiceRedPotSignal=new Signal<bool>();
		//刷新
		public static Signal RefreshRedPot=new Signal();
		//进入活动入口
		public static Signal<int> EnterActivitySignal = new Signal<int> ();
		//网络状态
		public static Signal NetWorkDisconnectSignal=new Signal();
	}

}
