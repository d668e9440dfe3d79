/*
 * Bridges server messages and client state. Init registers one handler per incoming message id
 * with NetManager. The Req_ methods build request protos and send them. The Resp_ handlers decode
 * each ByteBuf and write the result into GameData, AdManager's watch-count dictionary or
 * SDKManager analytics. Where a signal is raised through SignalManager, it is raised only after
 * the state is written, so subscribers read the new values. Init has to run before the server
 * pushes these messages, or no handler here receives them.
 */
using cocosocket4unity;
using Tiny.Gamelogic;
using Tiny.Network;
using Tiny.Utility;
using UnityEngine;

namespace Tiny
{
    #region 对象管理服务
    /// <summary>
    /// 对象管理 && 数据操作服务 | 对象管理类描述 | 不要在这个类写数据操作，在GameData类写
    /// </summary>
    public class GlobalServer : Singleton<GlobalServer>
    {
        /// <summary>
        /// PLAYER_ADVERTISING_INCOME and PLAYER_RECOVER_VITALITY are used both to send requests and
        /// to receive their replies, while the other three ids are only received here.
        /// </summary>
        public void Init()
        {
			//消息监听
			NetManager.Instance.AddMsgEvent(ProtoVO.Game.PLAYER_ATTRIBUTE_RESOURCE, Resp_S2CUpdatePlayerAttr);
			NetManager.Instance.AddMsgEvent(ProtoVO.Game.PLAYER_ADVERTISING_INCOME, Resp_S2CAdvertisingIncome);
			NetManager.Instance.AddMsgEvent(ProtoVO.Game.AD_WATCH_TIMES, Resp_S2CAdWatchTimes);
			NetManager.Instance.AddMsgEvent(ProtoVO.Game.PLAYER_RECOVER_VITALITY, Resp_S2CRecoverVitality);
			NetManager.Instance.AddMsgEvent(ProtoVO.Game.PLAYER_ITEMS_SYNCHRONOUS, RespUpdateGeneralItem);
        }

		/// <summary>
		/// 请求广告收入
		/// </summary>
		public void Req_C2SAdvertisingIncome(int _typeId, int _rewardId, int _rewardCount)
		{
			ProtoVO.C2SAdvertisingIncome proto = new ProtoVO.C2SAdvertisingIncome(){
				advertisingType = _typeId,		//广告类型
				incomeItemId = _rewardId,			//广告收入道具编号
				count = _rewardCount,					//广告收入道具数量
			};
			Debug.LogFormat("[GlobalServer] 请求广告收入 typeId = {0}, rewardId = {1}, rewardCount = {2}", _typeId, _rewardId, _rewardCount);
			// The reply comes back under the same id to Resp_S2CAdvertisingIncome, which only logs
			// the success flag and changes no client state.
			NetManager.Instance.Send<ProtoVO.C2SAdvertisingIncome>(ProtoVO.Game.PLAYER_ADVERTISING_INCOME , 0, proto);
		}

		/// <summary>
		/// 请求上传广告次数
		/// </summary>
		public void Req_C2SAdSaveTimes(int _typeId, int _times)
		{
			ProtoVO.C2SAdSaveTimes proto = new ProtoVO.C2SAdSaveTimes(){
				advertisingType = _typeId,		//广告类型
				times = _times,			//广告观看次数
			};
			Debug.Log("[GlobalServer] 请求上传广告次数");
			NetManager.Instance.Send<ProtoVO.C2SAdSaveTimes>(ProtoVO.Game.AD_SAVE_TIMES , 0, proto);

			//客户端先存起来
			MonoSingleton<AdManager>.Instance.AdWatchTimesDic[_typeId] = _times;
		}

        /// <summary>
        /// 请求玩家恢复体力
        /// </summary>
        public void Req_C2SRecoverVitality()
        {
            ProtoVO.C2SRecoverVitality proto = new ProtoVO.C2SRecoverVitality();
            Debug.Log("[GlobalServer] 请求玩家恢复体力");
            // The request has no fields; the reply on the same id is handled by
            // Resp_S2CRecoverVitality.
            NetManager.Instance.Send<ProtoVO.C2SRecoverVitality>(ProtoVO.Game.PLAYER_RECOVER_VITALITY, 0, proto);
        }

        #region resp

        /// <summary>
        /// 更新玩家属性
        /// </summary>
        private void Resp_S2CUpdatePlayerAttr(ByteBuf msg)
        {
            ProtoVO.S2CUpdatePlayerAttr msg2c = ProtoUtil.Decode<ProtoVO.S2CUpdatePlayerAttr>(msg);
            Debug.Log("[GlobalServer] 收到属性更新 count = " + msg2c.resData.Count);

            // Without playerInfo the whole batch is dropped, not queued, so attribute pushes that
            // arrive before player data exists are lost.
            if (Singleton<GameData>.Instance.playerInfo == null) {
                Debug.Log("[GlobalServer] 注意!!! playerInfo为空!!!");
                return;
            }

            for (int i = 0; i < msg2c.resData.Count; i++) {
                Debug.LogFormat("[GlobalServer] 属性名 = {0}， 属性值 = {1}", msg2c.resData[i].attributeName, msg2c.resData[i].value);
                //playInfo中所有属性名称均与ProtoVO.AttrName匹配，所以可以统一操作
                // playInfo里面没有vitality属性~
				if (msg2c.resData[i].attributeName == "level") {
					// Called before the new level is written, so playerInfo.level still holds the
					// old value: a push of level 5 over level 4 reports (5, 4).
					MonoSingleton<SDKManager>.Instance.LevelUpEvent((int)msg2c.resData[i].value, Singleton<GameData>.Instance.playerInfo.level);
				}
				// Currency attributes are assigned with the value's own type, while the catch-all
				// branch casts to int. The property is looked up by reflection, so the wire name
				// must match a public property name on playerInfo exactly.
				if(
					msg2c.resData[i].attributeName == "coin" || 
					msg2c.resData[i].attributeName == "diamond" ||
					msg2c.resData[i].attributeName == "fairCoin"
				) {
					Singleton<GameData>.Instance.playerInfo.GetType().GetProperty(msg2c.resData[i].attributeName).SetValue(Singleton<GameData>.Instance.playerInfo, msg2c.resData[i].value);
				}
                else if(msg2c.resData[i].attributeName == ProtoVO.AttrName.vitality.ToString())
                {
                    // Vitality is not a playerInfo property, so it goes to GameData.Vitality
                    // instead of through reflection.
                    Singleton<GameData>.Instance.Vitality = (int)msg2c.resData[i].value;
				}
				else {
					Singleton<GameData>.Instance.playerInfo.GetType().GetProperty(msg2c.resData[i].attributeName).SetValue(Singleton<GameData>.Instance.playerInfo, (int)msg2c.resData[i].value);
				}
                // Fired once per attribute, after it is stored, with the attribute name; a batch
                // of three updates produces three dispatches.
                Singleton<SignalManager>.Instance.playerPropertyUpdate.Dispatch(msg2c.resData[i].attributeName);
            }
        }

		/// <summary>
		/// 返回广告收入
		/// </summary>
		private void Resp_S2CAdvertisingIncome(ByteBuf msg)
		{
			ProtoVO.S2CAdvertisingIncome msg2c = ProtoUtil.Decode<ProtoVO.S2CAdvertisingIncome>(msg);
			Debug.Log("[GlobalServer] 返回广告收入 success = " + msg2c.success);
		}

		/// <summary>
		/// 返回广告观看次数列表
		/// </summary>
		private void Resp_S2CAdWatchTimes(ByteBuf msg)
		{
			ProtoVO.S2CAdWatchTimes msg2c = ProtoUtil.Decode<ProtoVO.S2CAdWatchTimes>(msg);
			Debug.Log("[GlobalServer] 返回广告观看次数列表 count = " + msg2c.adInfo.Count);

			foreach(var info in msg2c.adInfo){
				// Indexer assignment adds or overwrites, so ad types absent from this list keep
				// whatever count the dictionary already held.
				MonoSingleton<AdManager>.Instance.AdWatchTimesDic[info.advertisingType] = info.watchTimes;
			}
		}

        /// <summary>
        /// 返回玩家恢复体力
        /// </summary>
        private void Resp_S2CRecoverVitality(ByteBuf msg)
        {
            ProtoVO.S2CRecoverVitality msg2c = ProtoUtil.Decode<ProtoVO.S2CRecoverVitality>(msg);
            Debug.Log("[GlobalServer] 返回玩家恢复体力 vitality = " + msg2c.vitality + ", lastRecoveryTime = " + msg2c.lastRecoveryTime);
            // Both values are stored before VitalityUpdate fires, so listeners see the new
            // vitality and recovery time together.
            Singleton<GameData>.Instance.Vitality = msg2c.vitality;
            Singleton<GameData>.Instance.LastRecoveryTime = msg2c.lastRecoveryTime;
            Singleton<SignalManager>.Instance.VitalityUpdate.Dispatch();
        }

		/// <summary>
		/// 更新通用数值
		/// </summary>
		private void RespUpdateGeneralItem(ByteBuf msg)
		{
			ProtoVO.S2CSynchronizeItems proto = ProtoUtil.Decode<ProtoVO.S2CSynchronizeItems>(msg);
			// GameData applies the whole list itself; the warning-level log records only the
			// count.
			Singleton<GameData>.Instance.UpdateGetGeneralItem(proto.generalItems);
			Debug.LogWarningFormat("同步通用道具更新 Count={0}", proto.generalItems.Count);
		}

        #endregion

    }
    #endregion
}
