/*
 * Tracks server-announced activities and routes entry into them. Activity lists from the server
 * merge into activityList by config id. Once EnterMainCityEvent sets initable, each new activity
 * gets one entrance NPC, spawned and walked along its path. ApplyEnterActivity either switches
 * locally or asks the server, and the server's reply also reaches SwitchActivity. The quest case
 * may then request a quest refresh, whose answer installs the quest task. OnRegister and OnDestroy
 * add and remove the same handlers.
 */
using ProtoVO;
using System;
using System.Collections.Generic;
using Tiny;
using Tiny.Gamelogic;
using Tiny.Network;
using UnityEngine;
using strange.extensions.signal.impl;
using cocosocket4unity;
using Tiny.Config;
using Tiny.Battle;
using Tiny.UIFrame;
using System.Text;
using MonoEngine;
using Tiny.Utility;

namespace HotFix_Project
{
	public class ActivityServer : Singleton<ActivityServer>
	{
		/// <summary>
		/// Holds at most one entry per activityConfId; repeat messages only update startTime.
		/// </summary>
		List<ActivityInfo> activityList = new List<ActivityInfo>();
		/// <summary>
		/// Ids whose entrance NPC was already spawned, so each NPC spawns once.
		/// </summary>
		List<int> activityIdList = new List<int>();
		/// <summary>
		/// Until EnterMainCityEvent sets this, InitNpcTenants returns at once and received
		/// activities wait.
		/// </summary>
		bool initable = false;

		public void OnRegister()
		{
			NetManager.Instance.AddMsgEvent(Game.S2c_activityIndex, GetActivity);
			NetManager.Instance.AddMsgEvent(Game.S2c_enterActivityIndex, EnterActivity);
			NetManager.Instance.AddMsgEvent(Game.S2c_questRefreshAnswerIndex, AnswerAction);

			Tiny.Battle.BattleServerSignal.EnterActivitySignal.AddListener(EnterActivityEvent);
			Tiny.Gamelogic.ActivitySignal.ActivityConfirmWinSignal.AddListener(ConfirmWindowEvent);
			Tiny.Gamelogic.ActivitySignal.RemoveAcitivtyTenantSignal.AddListener(RemoveActivityTenantEvent);
		}

		public void OnDestroy()
		{
			NetManager.Instance.RemoveMsgEvent(Game.S2c_activityIndex);
			NetManager.Instance.RemoveMsgEvent(Game.S2c_enterActivityIndex);
			NetManager.Instance.RemoveMsgEvent(Game.S2c_questRefreshAnswerIndex);

			Tiny.Battle.BattleServerSignal.EnterActivitySignal.RemoveListener(EnterActivityEvent);
			Tiny.Gamelogic.ActivitySignal.ActivityConfirmWinSignal.RemoveListener(ConfirmWindowEvent);
			Tiny.Gamelogic.ActivitySignal.RemoveAcitivtyTenantSignal.RemoveListener(RemoveActivityTenantEvent);
		}

		/// <summary>
		/// Unknown ids are appended, and known ones get the new startTime and a StartActivitySignal
		/// dispatch. New entries are not signalled here.
		/// </summary>
		void GetActivity(ByteBuf msg)
		{
			S2CActivitys info = ProtoUtil.Decode<S2CActivitys>(msg);
			for (int i = 0; i < info.activityInfos.Count; i++)
			{
				ActivityInfo act = info.activityInfos[i];
				int index = activityList.FindIndex(a => a.activityConfId == act.activityConfId);
				if (index < 0)
				{
					activityList.Add(act);
				}
				else
				{
					activityList[index].startTime = act.startTime;
					Tiny.Gamelogic.ActivitySignal.StartActivitySignal.Dispatch(act.activityConfId, act.startTime);
				}
			}
			InitNpcTenants();
		}

		public void ApplyEnterActivity(int id)
		{
			// Enters locally only when the activity is known and started (startTime non-zero), and
			// for 1001 only if the quest task carries that same time. Every other case, unknown
			// ids included, sends an enter request and waits for EnterActivity.
			ActivityInfo info = activityList.Find(a => a.activityConfId.Equals(id));
			if (info != null && info.startTime != 0)
			{
				if (1001 == info.activityConfId)
				{
					if (Tiny.Singleton<TaskSysManager>.Instance.questTask != null && info.startTime == Tiny.Singleton<TaskSysManager>.Instance.questTask.time)
					{
						SwitchActivity(info.activityConfId);
						return;
					}
				}
				else
				{
					SwitchActivity(info.activityConfId);
					return;
				}
			}
			C2SEnterActivity req = new C2SEnterActivity();
			req.activityConfId = id;
			NetManager.Instance.Send(Game.C2S_enterActivityIndex, 0f, req);
		}

		void EnterActivity(ByteBuf msg)
		{
			S2CEnterActivity req = ProtoUtil.Decode<S2CEnterActivity>(msg);
			SwitchActivity(req.activityConfId);
		}

		/// <summary>
		/// Ids other than 1001 and 1002 do nothing. For 1001 without a quest task, nothing is shown
		/// until AnswerAction handles the refresh reply.
		/// </summary>
		private void SwitchActivity(int configId)
		{
			switch (configId)
			{
				case 1001:
					if (Tiny.Singleton<TaskSysManager>.Instance.questTask == null) 
					{
						ApplyQuestAction();
					}
					else
					{
						Tiny.Utility.MonoSingleton<MessageManager>.Instance.MillionaireMessage();
						ActivitySignal.CloseViewSignal.Dispatch();
					}
					break;
				case 1002:
					Tiny.Utility.MonoSingleton<UIManager>.Instance.Open<HomeExpoContext>().GetView<HomeExpoView>().Reveal();
					ActivitySignal.CloseViewSignal.Dispatch();
					break;
			}
		}

		public void ApplyQuestAction()
		{
			C2SQuestRefreshAnswer req = new C2SQuestRefreshAnswer();
			NetManager.Instance.Send(Game.C2S_questRefreshAnswerIndex, 0f, req);
		}

		void AnswerAction(ByteBuf msg)
		{
			S2CQuestRefreshAnswer info = ProtoUtil.Decode<S2CQuestRefreshAnswer>(msg);
			// A result of 1 logs and stops. Otherwise the view closes, and the new quest becomes
			// the quest task and is added to both task lists.
			if (info.resultData.result == 1)
			{
				Debug.Log("申请问答活动失败");
				return;
			}
			Tiny.Utility.MonoSingleton<MessageManager>.Instance.MillionaireMessage();
			ActivitySignal.CloseViewSignal.Dispatch();

			TaskData data = new TaskData();
			data.id = info.quest.questId;
			data.typeId = info.quest.typeId;
			data.progress = Encoding.Default.GetBytes("0");
			Tiny.Singleton<TaskSysManager>.Instance.questTask = data;
			Tiny.Singleton<TaskSysManager>.Instance.taskAllList.Add(data);
			Tiny.Singleton<TaskSysManager>.Instance.taskList.Add(data);
		}

		/// <summary>
		/// Unlocks spawning, then spawns NPCs for activities received before this call.
		/// </summary>
		public void EnterMainCityEvent()
		{
			initable = true;
			InitNpcTenants();
		}

		void InitNpcTenants()
		{
			if (!initable) return;

			// EntranceNPC and NPCPath go through int.Parse, so a non-numeric value or a path
			// without an underscore throws and skips the remaining activities.
			foreach (var info in activityList)
			{
				int index = activityIdList.FindIndex(a => a == info.activityConfId);
				if (index >= 0) continue;

				ActivityConfig activityConfig = Tiny.Singleton<ConfigManager>.Instance.Get<ActivityConfig>(info.activityConfId);
				RentTenantConfig tenantConfig = Tiny.Singleton<ConfigManager>.Instance.Get<RentTenantConfig>(int.Parse(activityConfig.EntranceNPC));
				GameObject go = MonoEngine.MonoSingleton<BattleManager>.Instance.resourceLoader.Instantiate(tenantConfig.RentModel, MonoEngine.MonoSingleton<AIManager>.Instance.tenantRoot);
				Tenant2D tenant2D = go.AddComponent<Tenant2D>();
				Tiny.Gamelogic.ActivitySignal.AddAcitivtyTenantSignal.Dispatch(tenant2D, activityConfig, info.startTime);

				// NPCPath holds start and end node keys joined by an underscore: "3_7" places the
				// NPC at node 3 and walks it to node 7.
				string[] path = activityConfig.NPCPath.Split('_');
				QPathFinder.Node node = tenant2D.GetNodeWithKeyFromTotal(int.Parse(path[0]));
				tenant2D.transform.position = node.Position;
				tenant2D.WalkToFromTotal(int.Parse(path[1]));
				activityIdList.Add(info.activityConfId);
			}
		}

		void EnterActivityEvent(int activityId)
		{
			MainEntrance.InitView("ActivityView", true);
			var view = MainEntrance.GetContext("ActivityView");
			view.GetView<ActivityView>().InitView(activityId);
		}

		/// <summary>
		/// Only the first tip with a matching typeId is used; with none, neither callback runs.
		/// When its cacheTime is 0 a dialog asks first, and the dialog's confirm button invokes
		/// cancel while its cancel button invokes confirm.
		/// </summary>
		void ConfirmWindowEvent(int typeId, Action confirm, Action cancel)
		{
			foreach (var activityTips in Tiny.Singleton<ActivityData>.Instance.activityTipList)
			{
				if (activityTips.typeId != typeId) continue;
				if (activityTips.cacheTime == 0)
				{
					ConfirmDoubleData data = new ConfirmDoubleData();
					data.title = "提示";
					data.content = "活动时间已结束，现在退出将无法再次进入，请确保奖励已经领取！";
					data.confirmStr = "继续玩";
					data.confirmAction = cancel;
					data.cancelStr = "退出";
					data.cancelAction = confirm;

					TipSignal.ConfirmDoubleSignal.Dispatch(data);
				}
				else confirm();
				break;
			}
		}

		void RemoveActivityTenantEvent(int activityId)
		{
			// Returns the NPC to its path's start node and hides the tip object; an id without a
			// tip does nothing.
			var info = Tiny.Singleton<ActivityData>.Instance.activityTipList.Find(a => a.typeId.Equals(activityId));
			if (info == null) return;

			ActivityConfig config = Tiny.Singleton<ConfigManager>.Instance.Get<ActivityConfig>(activityId);
			string[] path = config.NPCPath.Split('_');
			info.tenant.WalkToFromTotal(int.Parse(path[0]));
			info.tran.gameObject.SetActive(false);
		}
	}
}
