/*
 * Keeps the client's copy of chest data and handles the chest network messages. The constructor
 * registers one handler per message id with NetManager. Req_ methods send requests, and Resp_
 * handlers decode the replies, update unlockBoxDic and bagBoxDic, and dispatch SignalManager
 * signals so the UI can refresh. Several handlers re-request the unlock list after an action to
 * get fresh unlock times. "New" chest markers are stored in PlayerPrefs per box and player, and
 * the chest tab red dot is recomputed after each list reply.
 */
using System.Collections.Generic;
using ProtoVO;
using UnityEngine;
using cocosocket4unity;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 宝箱管理器
    /// </summary>
    public class ChestManager : Singleton<ChestManager>
    {
        /// <summary>
        /// Unlocking slots keyed by boxColumn. The whole dictionary is replaced on each unlock-list
        /// reply.
        /// </summary>
        public Dictionary<int, UnlockBoxData> unlockBoxDic = new Dictionary<int, UnlockBoxData>();
        /// <summary>
        /// Bag chests keyed by boxId. They are added, replaced or removed according to each
        /// bag-list reply's type.
        /// </summary>
        public Dictionary<int, BagBoxData> bagBoxDic = new Dictionary<int, BagBoxData>();
        /// <summary>
        /// Records which initial list replies have arrived. Both entries start false, and nothing
        /// here sets them back to false.
        /// </summary>
        private Dictionary<Game, bool> needRecvMsgDic = new Dictionary<Game, bool>();
        public ChestManager()
        {

            // Only these two ids are tracked at the start. A RecvMsg call with any other id would
            // add a new key already set to true.
            needRecvMsgDic[Game.BOX_UNLOCK_LIST] = false;
            needRecvMsgDic[Game.BOX_BAG_LIST] = false;


            Singleton<Network.NetManager>.Instance.AddMsgEvent(Game.BOX_UNLOCK_LIST, Resp_S2CUnlockBoxList);
            Singleton<Network.NetManager>.Instance.AddMsgEvent(Game.BOX_BAG_LIST, Resp_S2CBagBoxList);
            Singleton<Network.NetManager>.Instance.AddMsgEvent(Game.BOX_UNLOCK_ADD_ACTION, Resp_S2CBoxUnlockAdd);
            Singleton<Network.NetManager>.Instance.AddMsgEvent(Game.BOX_UNLOCK_SPEED_UP_ACTION, Resp_S2CBoxUnlockSpeedUp);
            Singleton<Network.NetManager>.Instance.AddMsgEvent(Game.BOX_AD_GET_ACTION, Resp_S2CBoxADGet);
            Singleton<Network.NetManager>.Instance.AddMsgEvent(Game.BOX_OPEN_ACTION, Resp_S2CBoxOpen);
            Singleton<Network.NetManager>.Instance.AddMsgEvent(Game.BOX_SHOW_ITEM, Resp_S2CBoxShowItems);
        }

        /// <summary>
        /// 请求宝箱数据
        /// </summary>
        public void RequestChestData() {
            // Sends both list requests. The data arrives later through Resp_S2CUnlockBoxList and
            // Resp_S2CBagBoxList.
            Debug.Log("进入主界面时请求所有宝箱相关数据");
            Req_C2SUnlockBoxList();
            Req_C2SBagBoxList();
        }

        /// <summary>
        /// 接收响应消息
        /// </summary>
        public void RecvMsg(Game msgId)
        {
            // Marks this reply as received and logs completion once every tracked entry is true.
            // Because the flags never reset, the log repeats on each later list reply.
            needRecvMsgDic[msgId] = true;
            bool canLog = true;
            foreach (KeyValuePair<Game, bool> keyValuePair in needRecvMsgDic)
            {
                if (!keyValuePair.Value)
                {
                    canLog = false;
                }
            }
            if (canLog)
            {
                Debug.Log("[ChestManager] 宝箱相关数据接收完毕");
            }
            
        }

        /// <summary>
        /// 获得宝箱数量
        /// </summary>
        public int GetChestCount(int typeId)
        {
            // Counts bag chests of one type only; unlocking slots are not included. For example,
            // two bag entries with boxTypeId 3 return 2 for typeId 3.
            int count = 0;
            foreach (KeyValuePair<int, BagBoxData> keyValuePair in bagBoxDic) {
                if (keyValuePair.Value.boxTypeId == typeId) {
                    count += 1;
                }
            }
            return count;
        }

        public void AddNewChest(int boxId)
        {
            // The key is "<boxId>_<playerId>", so markers are kept per player on the same device.
            // The stored value is empty; only the key's presence matters.
            PlayerPrefs.SetString(boxId.ToString() + "_" + GameData.Instance.PlayerId.ToString(), "");
        }

        public void DeleteNewChest(int boxId)
        {
            PlayerPrefs.DeleteKey(boxId.ToString() + "_" + GameData.Instance.PlayerId.ToString());
        }

        public bool CheckNewChest(int boxId)
        {
            if (PlayerPrefs.HasKey(boxId.ToString() + "_" + GameData.Instance.PlayerId.ToString()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The red dot shows when any unlock slot has unlockTime of 0 or less, or when no slot is
        /// in use while the bag holds chests. Empty slots with 2 bag chests give true, and empty
        /// slots with an empty bag give false.
        /// </summary>
        public bool CheckChestTabRedTip()
        {
            bool isUnlock = false;
            foreach (KeyValuePair<int, UnlockBoxData> keyValuePair in unlockBoxDic) {
                if (keyValuePair.Value.unlockTime <= 0) 
                {
                    isUnlock = true;
                    break;
                }
            }
            if (unlockBoxDic.Count == 0 && bagBoxDic.Count > 0) {
                isUnlock = true;
            }
            return isUnlock;
        }


        #region 请求
        public void Req_C2SUnlockBoxList()
        {
            var msg = new C2SUnlockBoxList();
            Debug.Log("[ChestManager] 请求刷新解锁宝箱列表");
            Singleton<Network.NetManager>.Instance.Send(Game.BOX_UNLOCK_LIST, 0, msg);
        }

        public void Req_C2SBagBoxList()
        {
            var msg = new C2SBagBoxList();
            Debug.Log("[ChestManager] 请求刷新宝箱背包列表");
            Singleton<Network.NetManager>.Instance.Send(Game.BOX_BAG_LIST, 0, msg);
        }

        public void Req_C2SBoxUnlockAdd(int boxId, int column, int adTypeId)
        {
            var msg = new C2SBoxUnlockAdd();
            msg.boxId = boxId;
            msg.column = column;
            msg.adTypeId = adTypeId;
            Debug.LogFormat("[ChestManager] 请求添加解锁宝箱操作 boxId = {0}, column = {1}, adTypeId = {2}", boxId, column, adTypeId);
            Singleton<Network.NetManager>.Instance.Send(Game.BOX_UNLOCK_ADD_ACTION, 0, msg);
        }

        public void Req_C2SBoxUnlockSpeedUp(int boxId, int adTypeId)
        {
            var msg = new C2SBoxUnlockSpeedUp();
            msg.boxId = boxId;
            msg.adTypeId = adTypeId;
            Debug.LogFormat("[ChestManager] 请求解锁宝箱加速操作 boxId = {0}, adTypeId = {1}", boxId, adTypeId);
            Singleton<Network.NetManager>.Instance.Send(Game.BOX_UNLOCK_SPEED_UP_ACTION, 0, msg);
        }

        public void Req_C2SBoxADGet(int adTypeId)
        {
            var msg = new C2SBoxADGet();
            msg.adTypeId = adTypeId;
            Debug.LogFormat("[ChestManager] 请求看广告获取新宝箱 adTypeId = {0}", adTypeId);
            Singleton<Network.NetManager>.Instance.Send(Game.BOX_AD_GET_ACTION, 0, msg);
        }

        public void Req_C2SBoxOpen(int boxId, int boxType)
        {
            // For box type 1, the gold-update lock signal is raised before the open request is
            // sent.
            if (boxType == 1) {
                Singleton<SignalManager>.Instance.lockUpdateGold.Dispatch(true);
            }
            AudioManager.Instance.PlayEffect("technology_openbox");
            var msg = new C2SBoxOpen();
            msg.boxId = boxId;
            // The open request carries the house data's RentUnitSum as its baseRent.
            msg.baseRent = Singleton<HouseDataManager>.Instance.RentUnitSum;
            Debug.LogFormat("[ChestManager] 请求已解锁宝箱开启操作 boxId = {0}", boxId);
            Singleton<Network.NetManager>.Instance.Send(Game.BOX_OPEN_ACTION, 0, msg);
            // The daily chest task signal fires when the request is sent, not when a successful
            // reply arrives.
            TaskSignal.UpdateDailyTaskSignal.Dispatch(DailyTaskType.TreasureBox);
        }
        #endregion


        #region 响应
        private void Resp_S2CUnlockBoxList(ByteBuf msg)
        {
            // Cleared before decoding, so any slot missing from the reply is dropped.
            unlockBoxDic.Clear();
            var data = Network.ProtoUtil.Decode<S2CUnlockBoxList>(msg);
            Debug.Log("[ChestManager] 返回刷新解锁宝箱列表 count = " + data.boxList.Count);
            foreach (var box in data.boxList) {
                // If two boxes share a column, the later one in the list overwrites the earlier
                // one.
                unlockBoxDic[box.boxColumn] = box;
            }
            RecvMsg(Game.BOX_UNLOCK_LIST);
            Singleton<SignalManager>.Instance.UpdateUnlockChestList.Dispatch();
            Singleton<SignalManager>.Instance.updateChestTabRedTip.Dispatch(CheckChestTabRedTip());
        }

        private void Resp_S2CBagBoxList(ByteBuf msg)
        {
            var data = Network.ProtoUtil.Decode<S2CBagBoxList>(msg);
            Debug.Log("[ChestManager] 返回刷新宝箱背包列表 count = " + data.boxList.Count + " , type = " + data.type);
            // Type 2 removes the listed boxes. Any other type adds or replaces them, and type 1
            // also marks each one as new in PlayerPrefs.
            if (data.type == 2)
            {
                foreach (var box in data.boxList) {
                    bagBoxDic.Remove(box.boxId);
                }
            }
            else
            {
                //AddNew
                foreach (var box in data.boxList) {
                    bagBoxDic[box.boxId] = box;
                    if (data.type == 1)
                    {
                        AddNewChest(box.boxId);
                    }
                }
            }
            RecvMsg(Game.BOX_BAG_LIST);
            Singleton<SignalManager>.Instance.UpdateBagChestList.Dispatch();
            Singleton<SignalManager>.Instance.updateChestTabRedTip.Dispatch(CheckChestTabRedTip());
        }

        private void Resp_S2CBoxUnlockAdd(ByteBuf msg)
        {
            var data = Network.ProtoUtil.Decode<S2CBoxUnlockAdd>(msg);
            Debug.LogFormat("[ChestManager] 返回添加解锁宝箱操作 result = {0}, errorCode = {1}", data.resultData.result, data.resultData.errorCode);
            //添加后刷新宝箱列表，获取最新的解锁时间
            Req_C2SUnlockBoxList();
            // The unlock list is refreshed whatever the result. The success signal and sound
            // happen only when msg.Failed is 0.
            if (msg.Failed == 0) {
                Singleton<SignalManager>.Instance.UnlockChestSuccess.Dispatch();
                AudioManager.Instance.PlayEffect("technology_unlockbox");
            }
        }

        private void Resp_S2CBoxUnlockSpeedUp(ByteBuf msg)
        {
            // Changes no local data and dispatches no signal. It only re-requests the unlock list,
            // whatever the result.
            var data = Network.ProtoUtil.Decode<S2CBoxUnlockSpeedUp>(msg);
            Debug.LogFormat("[ChestManager] 返回解锁宝箱加速操作 result = {0}, errorCode = {1}", data.resultData.result, data.resultData.errorCode);
            //加速后刷新宝箱列表，获取最新的解锁时间
            Req_C2SUnlockBoxList();
            
        }

        private void Resp_S2CBoxADGet(ByteBuf msg)
        {
            var data = Network.ProtoUtil.Decode<S2CBoxADGet>(msg);
            Debug.LogFormat("[ChestManager] 返回看广告获取新宝箱 result = {0}, errorCode = {1}", data.resultData.result, data.resultData.errorCode);
            // Local data is not touched here; a successful reply only plays the get-box sound.
            if (msg.Failed == 0) {
                AudioManager.Instance.PlayEffect("technology_getbox");
            }
            
        }

        private void Resp_S2CBoxOpen(ByteBuf msg)
        {
            // The reply is decoded only on success. A failure shows a floating popup with failure
            // text and requests nothing.
            if (msg.Failed == 0) {
                var data = Network.ProtoUtil.Decode<S2CBoxOpen>(msg);
                Debug.LogFormat("[ChestManager] 返回已解锁宝箱开启操作 result = {0}, errorCode = {1}", data.resultData.result, data.resultData.errorCode);
                //刷新列表UI
                Req_C2SUnlockBoxList();
                Singleton<SignalManager>.Instance.OpenChestSuccess.Dispatch();
            }
            else {
                PopupBoxManager.ShowFlutterPopupBox("失败");
            }
        }
        

        private void Resp_S2CBoxShowItems(ByteBuf msg)
        {
            var data = Network.ProtoUtil.Decode<S2CBoxShowItems>(msg);
            Debug.LogFormat("[ChestManager] 返回宝箱模块奖励信息 count = {0}, boxTypeId = {1}", data.showItems.Count, data.boxTypeId);
            // Box config BoxType 2 hands the items to the ShowChestRewardItem signal. Any other
            // box type opens the shared reward view.
            if (Singleton<Config.ConfigManager>.Instance.Get<Config.BoxConfig>(data.boxTypeId).BoxType == 2) {
                Singleton<SignalManager>.Instance.ShowChestRewardItem.Dispatch(data.showItems);
            }
            else
            {
                var rewardPop = PopWindowContext.Instance.ShowRewardView(data.showItems);
                long coinCount = 0;
                // The first item's count is treated as the coin amount. A first count of 500 makes
                // collecting the reward play a gold fly from Vector3.zero, while an empty list
                // leaves 0 and sets no action.
                if (data.showItems.Count > 0)
                {
                    coinCount = data.showItems[0].count;
                }
                if (coinCount > 0) 
                {
                    rewardPop.getRewardAction = () => {
                        Singleton<EffectManager>.Instance.GoldFly(Vector3.zero);
                    };
                }
                 
            }
        }
    #endregion
    }
}
