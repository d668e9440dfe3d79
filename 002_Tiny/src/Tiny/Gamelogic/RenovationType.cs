/*
 * Plain data holders for renovation UI widgets, plus the rent panel view. The data classes bundle
 * transforms, texts and config references for buttons, items, task goals and renter rows.
 * RenovationRentView finds its widgets under "RentFrame" in Init, then builds one row per tenant
 * in InitRenterData. It also keeps a running cost that item add, delete and paint events change
 * once initable is true. Each rent refresh compares the total satisfaction bonus with the cached
 * one and floats a tip showing the difference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Tiny.Asset;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class CostData
    {
        public RectTransform tran;
        public Text text;
        public EventTriggerListener btn;
    }
    
    /// <summary>
    /// index is the category id that RenovationExpand compares with SortType values and with
    /// NewItemData majorId or subId.
    /// </summary>
    public class TypeBtnData
    {
        public Transform tran;
        public int index;
        public Transform sltTran;
        public Transform norTran;
        public Text text;
        public EventTriggerListener btn;
        public Transform redPoint;
    }

    public class ItemObjData
    {
        public Transform tran;
        public int id;
        public BuildItemConfig config;
        public Text name;
        public Image image;
        public Image costImage;
        public Text costText;
        /// <summary>
        /// Set to true by RenovationExpand.ShowTypeRedPoint when the item is marked new.
        /// </summary>
        public bool isNew;
        public Transform redPoint;
        public Transform mask;
        public bool unlock;
        public Text unlockText;
        public string unlockTip;
        public PointerAndDragListener btn;
    }

    /// <summary>
    /// One entry per item marked new, holding the first major and sub category of its config;
    /// RenovationExpand reads these to decide which buttons show a red point.
    /// </summary>
    public class NewItemData
    {
        public int id;
        public int majorId;
        public int subId;
    }

    public class RItemData
    {
        public FurnitureType type;
    }

    /// <summary>
    /// Adds the widgets that display a goal to the config, value and completion flag held by the
    /// base class.
    /// </summary>
    public class TaskTargetData : TaskTargetBaseData
    {
        public RectTransform tran;
        public Transform overTip;
        public Transform neverTip;
        public Text text;
    }

    public class TaskTargetBaseData
    {
        public TaskBuildGoalConfig config;
        public int val;
        public bool over;
    }

    public class RenterInfoChangeData
    {
        public Transform tran;
        public Text name;
        public Text enjoy;
        public Text satisfaction;
        public Text change;
    }

    public class RenovationRentView
    {
        private List<RenterInfoChangeData> rentList = new List<RenterInfoChangeData>();
        public RectTransform rentRootTran;
        private RectTransform frame;
        private EventTriggerListener arrowBtn;
        private RectTransform frameShort;
        private EventTriggerListener arrowShortBtn;
        private Transform costTran;
        /// <summary>
        /// Shown cost, seeded from the room data in InitRenterData and then moved up or down by
        /// item and paint events.
        /// </summary>
        private int cost;
        private Text costText;
        private Image iconImage;
        private Text totalRentText;
        private int totalBase;
        private int totalAddition;
        /// <summary>
        /// Last total satisfaction bonus seen; the next refresh subtracts it to get the change it
        /// reports.
        /// </summary>
        private int cacheAddition;
        /// <summary>
        /// False until the first refresh, so that refresh only fills the cache and shows no tip.
        /// </summary>
        private bool cacheAdditionSet;
        private Transform renterTran;
        private Transform renterContentTran;
        private ResourceLoader loader;
        /// <summary>
        /// Scratch sign prefix, reused for each row and for the total line.
        /// </summary>
        private string upOrDown;
        /// <summary>
        /// Cost updates are ignored while this is false; nothing in this class sets it.
        /// </summary>
        public bool initable;

        /// <summary>
        /// Looks up children by fixed names, so a renamed child leaves a null that fails on first
        /// use. Clicking the full frame collapses the list, and clicking the short frame expands
        /// it.
        /// </summary>
        public void Init(RenovationView view)
        {
            rentRootTran = view.transform.Find("RentFrame") as RectTransform;
            loader = view.resourceLoader;
            
            frame = rentRootTran.Find("Frame") as RectTransform;
            arrowBtn = EventTriggerListener.Get(frame);
            arrowBtn.onClick = (GameObject a) =>
            {
                RentListClose();
            };
            
            frameShort = rentRootTran.Find("FrameShort") as RectTransform;
            arrowShortBtn = EventTriggerListener.Get(frameShort);
            arrowShortBtn.onClick = (GameObject a) =>
            {
                RentListOpen();
            };

            costTran = rentRootTran.Find("Cost");
            costText = costTran.Find("CostText").GetComponent<Text>();
            iconImage = costTran.Find("CostImage").GetComponent<Image>();
            
            totalRentText = rentRootTran.Find("TotalRent/Text").GetComponent<Text>();

            renterTran = rentRootTran.Find("Renters");
            renterContentTran = rentRootTran.Find("Renters/Content");
        }

        public void InitRenterData()
        {
            List<TenantData> tenantList = Singleton<TenantDataManager>.Instance.GetTenantDatas(MonoSingleton<MainCityManager>.Instance.curHouse.roomId);
            for (int i = 0; i < tenantList.Count; i++)
            {
                RenterInfoChangeData data = CreatRenterData();
                // Rows are spaced 50 units apart, starting 50 below the origin: row 0 sits at -50
                // and row 1 at -100.
                data.tran.localPosition = new Vector3(0, (i * -50) - 50, 0);
                rentList.Add(data);
            }

            // Frame height is 160 plus 50 per tenant; for example, 3 tenants give 310.
            frame.sizeDelta = new Vector2(frame.sizeDelta.x, (160 + (50 * tenantList.Count)));
            
            RefreshRenterEvent(tenantList);
            
            // Cost comes from BuildManager's current room, while the tenants come from
            // MainCityManager's current house.
            cost = MonoSingleton<BuildModel>.Instance.GetRoomData(MonoSingleton<BuildManager>.Instance.curRoom.roomId).cost;
            costText.text = cost.ToString();
            // Places the icon 10 units past the end of the text, using preferredWidth so it
            // follows the text's length.
            iconImage.rectTransform.anchoredPosition = new Vector2(
                costText.rectTransform.anchoredPosition.x + costText.preferredWidth + 10, 
                iconImage.rectTransform.anchoredPosition.y);
        }

        private RenterInfoChangeData CreatRenterData()
        {
            Transform tran = loader.Instantiate("RentChangeItem", renterContentTran, false).transform;
            
            RenterInfoChangeData data = new RenterInfoChangeData
            {
                tran = tran,
                name = tran.Find("Name").GetComponent<Text>(),
                enjoy = tran.Find("Enjoy").GetComponent<Text>(),
                satisfaction = tran.Find("Satisfaction").GetComponent<Text>(),
                change = tran.Find("Change").GetComponent<Text>()
            };
            return data;
        }

        /// <summary>
        /// Re-reads the tenants but reuses the rows built in InitRenterData, so it does not add or
        /// remove rows.
        /// </summary>
        public void RefreshRenterEvent()
        {
            List<TenantData> tenantList = Singleton<TenantDataManager>.Instance.GetTenantDatas(MonoSingleton<MainCityManager>.Instance.curHouse.roomId);
            RefreshRenterEvent(tenantList);
        }

        /// <summary>
        /// Each existing row takes the tenant at the same position, so the list needs at least as
        /// many entries as there are rows. Totals restart at zero on each call.
        /// </summary>
        private void RefreshRenterEvent(List<TenantData> list)
        {
            if (list.Count == 0)
            {
                return;
            }
            totalBase = 0;
            totalAddition = 0;
            
            int step = 0;
            foreach (var data in rentList)
            {
                data.name.text = list[step].ConfigData.Name;
                data.enjoy.text = list[step].GetLikeText();
                // Truncates the satisfaction fraction to a whole percent; for example, 0.756
                // becomes "75%".
                data.satisfaction.text = ((int)(list[step].SatisfactionSatisfaction * 100)).ToString() + "%";
                // Only a positive bonus gets an explicit "+"; zero gets no sign.
                upOrDown = list[step].SatisfactionRent > 0 ? "+" : "";
                data.change.text = Tools.MoneyChange(list[step].BaseRent) + " <color=#3cf822>" + upOrDown + Tools.MoneyChange(list[step].SatisfactionRent) + "</color>/月";
                totalBase += list[step].BaseRent;
                totalAddition += list[step].SatisfactionRent;
                step++;
            }
            if (!cacheAdditionSet)
            {
                cacheAdditionSet = true;
                cacheAddition = totalAddition;
            }
            else
            {
                // For example, a cached bonus of 200 and a new total of 150 give -50, shown as "-
                // 50"; no tip appears when the value is unchanged.
                float tipVal = totalAddition - cacheAddition;
                cacheAddition = totalAddition;
                if (tipVal != 0)
                {
                    string str = (tipVal > 0) ? ("+ " + tipVal.ToString()) : ("- " + (-tipVal).ToString());
                    TipSignal.floatTipSignal.Dispatch("总租金 <color=#3cf822>" + str + "</color>");
                }
            }
            upOrDown = totalAddition > 0 ? "+" : "";
            totalRentText.text = "总租金: " + Tools.MoneyChange(totalBase) + " <color=#3cf822>" + upOrDown + Tools.MoneyChange(totalAddition) + "</color>";
        }

        public void AddItemEvent(int eid, BuildItemConfig config)
        {
            UpdateTaskData(true, eid, config);
        }
        
        public void DelItemEvent(int eid, BuildItemConfig config)
        {
            UpdateTaskData(false, eid, config);
        }
        
        /// <summary>
        /// Buying adds UseCost and removing subtracts SellCost. So a buy then a delete changes the
        /// cost by the difference: UseCost 100 and SellCost 60 leave it 40 higher.
        /// </summary>
        private void UpdateTaskData(bool buyItem, int eid, BuildItemConfig config)
        {
            if (!initable)
            {
                return;
            }

            if (buyItem)
            {
                cost += config.UseCost;
            }
            else
            {
                cost -= config.SellCost;
            }
            costText.text = cost.ToString();
            iconImage.rectTransform.anchoredPosition = new Vector2(
                costText.rectTransform.anchoredPosition.x + costText.preferredWidth + 10, 
                iconImage.rectTransform.anchoredPosition.y);
        }

        /// <summary>
        /// Painting only ever adds UseCost; the two int arguments do not affect the cost.
        /// </summary>
        public void UpdateTaskDataByPaint(BuildItemConfig config, int eid, int index)
        {
            if (!initable)
            {
                return;
            }
            cost += config.UseCost;
            costText.text = cost.ToString();
            iconImage.rectTransform.anchoredPosition = new Vector2(
                costText.rectTransform.anchoredPosition.x + costText.preferredWidth + 10, 
                iconImage.rectTransform.anchoredPosition.y);
        }

        /// <summary>
        /// Shows the full frame and the renter list in place of the short frame; RentListClose
        /// reverses all three.
        /// </summary>
        private void RentListOpen()
        {
            frameShort.gameObject.SetActive(false);
            frame.gameObject.SetActive(true);
            UIUtil.SetScaleShow(renterTran);
        }
        
        private void RentListClose()
        {
            frameShort.gameObject.SetActive(true);
            frame.gameObject.SetActive(false);
            UIUtil.SetScaleHide(renterTran);
        }
    }
}
