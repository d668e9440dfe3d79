/*
 * Advances per-tenant service timers every frame. A tenant with inServicing false first waits
 * toBuildingTime, then is timed against serviceTime, and progress goes out through actions until
 * it finishes. Finished tenants are collected in runOverList and removed after the loop, because a
 * dictionary cannot change while it is being enumerated. Entries whose running time has reached
 * toBuildingTime are grouped by building, and CheckAnimation plays a building's animation when its
 * group fills and stops it when the group empties. OnRegister must be called for a network
 * disconnect to clear the timers, and Dispose removes that listener.
 */
using System;
using System.Collections.Generic;
using Tiny.Battle;

using UnityEngine;
using strange.extensions.signal.impl;
using ProtoVO;
using System.Linq;

namespace Tiny.Utility
{
	public class CountDown : Singleton<CountDown>
	{
		#region 参数
		/// <summary>
		/// Keyed by tenant id, with at most one running service per tenant because ServiceTime
		/// rejects a second entry.
		/// </summary>
		public Dictionary<int, RunTimeData> serviceTimeDic = new Dictionary<int, RunTimeData>();
		private List<int> runOverList = new List<int>();
		private int cdTime = 0;
		public Action UpdateEvent;
		//<building,List>
		public Dictionary<int, List<RunTimeData>> tenantInBuildingDic = new Dictionary<int, List<RunTimeData>>();
		/// <summary>
		/// Whether the building's animation is playing. It is always added together with the
		/// tenantInBuildingDic key, so CheckAnimation can index it without a check.
		/// </summary>
		public Dictionary<int, bool> tenantIsInBuildingDic = new Dictionary<int, bool>();
		public Action<Dictionary<int, List<RunTimeData>>> UpdateTenantInBuildingAction;

		public static Signal<int, int, float> UpdateServiceSignal = new Signal<int, int, float>();
		public static Signal<int, float> UpdateServiceRegionSignal = new Signal<int, float>();
		public static Signal<int, int> OverServiceSignal = new Signal<int, int>();
		public Action<int, int, float> UpdateServiceAction;
		public Action<int, float> UpdateServiceRegion;
		#endregion
		public void OnRegister()
		{
			BattleServerSignal.NetWorkDisconnectSignal.AddListener(NetWorkDisconnectEvent);

		}
		public void Dispose()
		{
			BattleServerSignal.NetWorkDisconnectSignal.RemoveListener(NetWorkDisconnectEvent);
		}
		#region （具体数据）
		public void ServiceTime(int tenantId, RunTimeData data)
		{
			// A duplicate tenant id is logged and ignored, and the existing timer keeps running.
			if (serviceTimeDic.ContainsKey(tenantId))
			{
				Debug.Log("服务数据异常");
				return;
			}

			serviceTimeDic.Add(tenantId, data);
		}

		#endregion

		public void Update()
		{
			foreach (var item in serviceTimeDic)
			{
				// Time accumulates in both phases; the waiting phase resets it to 0 on switching,
				// so serviceTime is measured from that point.
				item.Value.runingTime += Time.deltaTime;

				if (item.Value.inServicing == false)
				{
					if (item.Value.toBuildingTime < item.Value.runingTime)
					{
						item.Value.runingTime = 0;
						item.Value.inServicing = true;
					}
				}
				else if (item.Value.serviceTime < item.Value.runingTime)
				{
					runOverList.Add(item.Key);
					UpdateServiceAction?.Invoke(item.Key, 0, 1);

					UpdateServiceRegion?.Invoke(item.Key, 1);

					var tenantData = BattleModel.Instance.GetServerTenantData(item.Key);
					// Finds the demand for this service and marks it complete only when its
					// demandCount is zero.
					var data = tenantData.demands.Find(a => a.demandId == item.Value.serviceId);
					data.isComplete = data.demandCount == 0;
					OverServiceBuilding(item.Value);
					OverServiceSignal.Dispatch(item.Key, item.Value.serviceId);
				}
				else
				{
					// Remaining seconds shown by truncating after adding one. For example,
					// serviceTime 10 with runingTime 3.4 gives (int)7.6 = 7, while runingTime
					// exactly 3.0 gives 8.
					cdTime = (int)(item.Value.serviceTime - item.Value.runingTime + 1);

					// Fraction of the service elapsed, from 0 up to just under 1; the completion
					// branch sends exactly 1.
					item.Value.progressTime = item.Value.runingTime / item.Value.serviceTime;
					UpdateServiceRegion?.Invoke(item.Key, item.Value.progressTime);
					UpdateServiceAction?.Invoke(item.Key, cdTime, item.Value.progressTime);
				}
			}

			if (runOverList.Count > 0)
			{
				foreach (var item in runOverList)
				{
					serviceTimeDic.Remove(item);
				}
				runOverList.Clear();
			}

			// Runs after finished timers are removed, so grouping sees only live ones;
			// OverServiceBuilding already took the finished ones out of their building lists.
			SortOutBuildingAni();
			UpdateTenantInBuildingAction?.Invoke(tenantInBuildingDic);
			UpdateEvent?.Invoke();
		}

		/// <summary>
		/// 整理建筑内动画
		/// </summary>
		private void SortOutBuildingAni()
		{
			foreach (var item in serviceTimeDic.Values)
			{
				if (!tenantInBuildingDic.ContainsKey(item.buildingId))
				{
					var list = new List<RunTimeData>();
					tenantInBuildingDic.Add(item.buildingId, list);
					tenantIsInBuildingDic.Add(item.buildingId, false);
				}

				// An entry joins its building once its runingTime reaches toBuildingTime, and the
				// Contains check stops it from being added twice.
				if (!tenantInBuildingDic[item.buildingId].Contains(item) && item.runingTime >= item.toBuildingTime)
				{
					tenantInBuildingDic[item.buildingId].Add(item);
				}
			}

			CheckAnimation();
		}

		private void OverServiceBuilding(RunTimeData data)
		{
			if (!tenantInBuildingDic.ContainsKey(data.buildingId))
			{
				return;
			}
			tenantInBuildingDic[data.buildingId].Remove(data);
			CheckAnimation();
		}

		/// <summary>
		/// 检查建筑内动画状态
		/// </summary>
		private void CheckAnimation()
		{
			foreach (var item in tenantInBuildingDic)
			{
				// Acts only on transitions: Play runs once when a building's list goes from empty
				// to non-empty, and Stop runs once when it empties, so neither is reissued every
				// frame.
				if (!tenantIsInBuildingDic[item.Key])
				{
					if (item.Value.Count > 0)
					{
						tenantIsInBuildingDic[item.Key] = true;
						BattleManager.Instance.GetHouse2D(item.Key).Play();
					}
				}
				else
				{
					if (tenantIsInBuildingDic[item.Key] && item.Value.Count <= 0)
					{
						tenantIsInBuildingDic[item.Key] = false;
						BattleManager.Instance.GetHouse2D(item.Key).Stop();
					}
				}
			}
		}

		public bool ServicingTenant(int tenantId)
		{
			return serviceTimeDic.ContainsKey(tenantId);
		}

		public float GetSerivceTime(int tenantId)
		{
			if (!serviceTimeDic.ContainsKey(tenantId))
			{
				return 0;
			}

			return serviceTimeDic[tenantId].serviceTime;
		}

		/// <summary>
		/// Returns the serviceTime of the first entry in enumeration order, or 0 when no service is
		/// running.
		/// </summary>
		public float GetServiceTimeByGuide()
		{
			foreach (var item in serviceTimeDic.Values)
			{
				return item.serviceTime;
			}

			return 0f;
		}

		private void NetWorkDisconnectEvent()
		{
			// Drops every timer without dispatching completion actions or signals.
			serviceTimeDic.Clear();
		}
	}
	/// <summary>
	/// Mutable timer state for one tenant. inServicing starts true, so the waiting phase is skipped
	/// unless a caller sets it to false.
	/// </summary>
	public class RunTimeData
	{
		public int serviceId;
		public int serviceConfigId;
		public int buildingId;
		public int decorationId;
		public int tenantId;
		public float runingTime = 0f;
		public float serviceTime = 0f;
		public float toBuildingTime = 0f;
		public float progressTime = 0;
		public bool inServicing = true;
	}
}
