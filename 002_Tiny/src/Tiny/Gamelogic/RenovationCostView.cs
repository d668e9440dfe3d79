/*
 * Plain helper that drives the gold cost display while a room is being renovated. Init must run
 * first: it binds the CostFrame/Glod widget, resets the current room's running totalCost to 0 and
 * shows the player's coins. The add, delete and saint events adjust totalCost and the room's
 * stored cost, tally each change into the build model's editor item list, and refresh the display
 * to show coins minus the pending total.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Tiny.Config;
using ProtoVO;
using Tiny.Utility;

namespace Tiny.Gamelogic
{
    public class RenovationCostView
    {
        public RectTransform costRootTran;
        /// <summary>
        /// Gold cost widget built by InitCost; every display method writes to its text, so Init
        /// must have run.
        /// </summary>
        private CostData glodCost;
        /// <summary>
        /// Holds the cost of the most recent add or delete event.
        /// </summary>
        private int itemCost;

        public void Init(Transform rootTran)
        {
            costRootTran = rootTran.Find("CostFrame") as RectTransform;
            glodCost = InitCost(costRootTran.Find("Glod"));
            MonoSingleton<BuildManager>.Instance.curRoom.totalCost = 0;
            UpdateCoinInfo();
        }

        CostData InitCost(Transform tran)
        {
            CostData cost = new CostData();
            cost.tran = tran as RectTransform;
            cost.text = cost.tran.Find("Text").GetComponent<Text>();
            cost.btn = EventTriggerListener.Get(cost.tran);
            // Tapping the gold counter opens the time-limited gift popup for ad data 2001.
            cost.btn.onClick = a =>
            {
                MonoSingleton<AdManager>.Instance.ShowTimeLimitGiftPopupBox(2001);
            };
            return cost;
        }

        public void UpdateInfo(string name)
        {
            // Only "coin" refreshes the display; other names are ignored.
            if (name.Equals("coin"))
            {
                glodCost.text.text = Tools.MoneyChange(Singleton<GameData>.Instance.playerInfo.coin);
            }
        }

        public void UpdateCoinInfo()
        {
            glodCost.text.text = Tools.MoneyChange(Singleton<GameData>.Instance.playerInfo.coin);
        }

        public void UpdateCoinInfoInEditor()
        {
            // Shows the balance that would remain after pending edits; for example, 1000 coins
            // with a totalCost of 200 shows the formatted value of 800.
            glodCost.text.text = Tools.MoneyChange(Singleton<GameData>.Instance.playerInfo.coin - MonoSingleton<BuildManager>.Instance.curRoom.totalCost);
        }

        public void AddItemEvent(int eid, BuildItemConfig config)
        {
            itemCost = config.UseCost;
            MonoSingleton<BuildManager>.Instance.curRoom.totalCost += itemCost;
            // The session total and the stored room cost move by the same amount, so they stay in
            // step.
            MonoSingleton<BuildModel>.Instance.GetRoomData(MonoSingleton<BuildManager>.Instance.curRoom.roomId).cost +=
                itemCost;

            // Task rooms still accumulate cost but skip the editor list and the display refresh.
            if (MonoSingleton<BuildManager>.Instance.isTaskRoom)
            {
                return;
            }
            
            // Edits are aggregated per item type and deal type, so adding the same type twice
            // yields one ADD record with count 2 rather than two records.
            int currentIndex = MonoSingleton<BuildModel>.Instance.editorItemList.FindIndex(a =>
                a.itemTypeId == config.TypeId && a.dealType == DealType.DEAL_TYPE_ADD);
            if (currentIndex < 0)
            {
                RoomItemData roomItem = new RoomItemData();
                roomItem.itemTypeId = config.TypeId;
                roomItem.dealType = DealType.DEAL_TYPE_ADD;
                roomItem.count++;
                MonoSingleton<BuildModel>.Instance.editorItemList.Add(roomItem);
            }
            else
            {
                MonoSingleton<BuildModel>.Instance.editorItemList[currentIndex].count++;
            }

            UpdateCoinInfoInEditor();
        }

        public void DelItemEvent(int eid, BuildItemConfig config)
        {
            // Deleting subtracts the sell price, not the use price. With 1000 coins, adding an
            // item with UseCost 200 and deleting one with SellCost 50 leaves totalCost at 150 and
            // a display of 850.
            itemCost = config.SellCost;
            
            MonoSingleton<BuildManager>.Instance.curRoom.totalCost -= itemCost;
            MonoSingleton<BuildModel>.Instance.GetRoomData(MonoSingleton<BuildManager>.Instance.curRoom.roomId).cost -=
                itemCost;

            if (MonoSingleton<BuildManager>.Instance.isTaskRoom)
            {
                return;
            }
            
            // Deletions go into separate DELETE records, so they never reduce the count of an
            // existing ADD record for the same type.
            int currentIndex = MonoSingleton<BuildModel>.Instance.editorItemList.FindIndex(a =>
                a.itemTypeId == config.TypeId && a.dealType == DealType.DEAL_TYPE_DELETE);
            if (currentIndex < 0)
            {
                RoomItemData roomItem = new RoomItemData();
                roomItem.itemTypeId = config.TypeId;
                roomItem.dealType = DealType.DEAL_TYPE_DELETE;
                roomItem.count++;
                MonoSingleton<BuildModel>.Instance.editorItemList.Add(roomItem);
            }
            else
            {
                MonoSingleton<BuildModel>.Instance.editorItemList[currentIndex].count++;
            }

            UpdateCoinInfoInEditor();
        }

        public void AddSaintEvent(BuildItemConfig config, int eid, int faceIndex)
        {
            // Follows the same accounting and ADD tallying as AddItemEvent, so saint placements
            // and ordinary items of the same TypeId share one ADD record.
            itemCost = config.UseCost;
            
            MonoSingleton<BuildManager>.Instance.curRoom.totalCost += itemCost;
            MonoSingleton<BuildModel>.Instance.GetRoomData(MonoSingleton<BuildManager>.Instance.curRoom.roomId).cost +=
                itemCost;
            
            if (MonoSingleton<BuildManager>.Instance.isTaskRoom)
            {
                return;
            }

            int currentIndex = MonoSingleton<BuildModel>.Instance.editorItemList.FindIndex(a =>
                a.itemTypeId == config.TypeId && a.dealType == DealType.DEAL_TYPE_ADD);
            if (currentIndex < 0)
            {
                RoomItemData roomItem = new RoomItemData();
                roomItem.itemTypeId = config.TypeId;
                roomItem.dealType = DealType.DEAL_TYPE_ADD;
                roomItem.count++;
                MonoSingleton<BuildModel>.Instance.editorItemList.Add(roomItem);
            }
            else
            {
                MonoSingleton<BuildModel>.Instance.editorItemList[currentIndex].count++;
            }

            UpdateCoinInfoInEditor();
        }
    }
}
