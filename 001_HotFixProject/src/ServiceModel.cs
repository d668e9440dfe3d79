/*
 * Holds the service view's config tables, server data and UI object pools, and builds, fills and
 * recycles the items the building logic lays out. Each item type uses a Get that pops a pooled
 * item or instantiates a prefab through the loader, and records it in a live list or dictionary.
 * The matching Recovery method reparents it under pool and pushes it back. RecoveryVary returns
 * services, queue icons, slots, fit-up items and cost effects, and destroys lock-tip effects. The
 * class also drives the 3D house display, checks building upgrades and fills level-up frames.
 */
using System;
using System.Collections.Generic;
using ProtoVO;
using Tiny;
using Tiny.Config;
using Tiny.Battle;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// loader instantiates every prefab and destroys lock-tip effects. pool is the parent for
    /// parked items and must be assigned before any recycling; ResetHouseFurn also spawns under its
    /// parent.
    /// </summary>
    public class ServiceModel
    {
        //加载组件
        private Tiny.Asset.ResourceLoader loader;
        //缓存节点
        public Transform pool;
        //配置数据
        public Dictionary<int, BuildingBaseConfig> buildingConfigDic;
        public Dictionary<int, BuildingUpgradeConfig> buildingUpConfigDic;
        public Dictionary<int, RentRequireConfig> requireConfigDic;
        public Dictionary<int, RentTenantConfig> tenantConfigDic;
        public Dictionary<int, BuildingUpgradeDecConfig> buildingUpDecConfigDic;
        public Dictionary<int, BuildingDecorationConfig> fitUpConfigDic;
        public Dictionary<int, BuildingServiceLevelUpConfig> proficiencyConfigDic;
        public Dictionary<int, ItemConfig> itemConfigDic;
        /// <summary>
        /// The first RentDialogConfig found with Dialog == 2; it stays null if there is none.
        /// </summary>
        public RentDialogConfig dialogConfig;
        /// <summary>
        /// Decoration and upgrade-description configs grouped by BuildingId, filled once in the
        /// constructor.
        /// </summary>
        public Dictionary<int, List<BuildingDecorationConfig>> fitUpRelationIdDic;
        public Dictionary<int, List<BuildingUpgradeDecConfig>> buildingUpRelationIdDic;

        //数据缓存
        private BuildingType _buildingType;
        /// <summary>
        /// Any value other than Building also resets curBuildingId to 0.
        /// </summary>
        public BuildingType buildingType
		{
            set 
			{
                if (value != BuildingType.Building)
                    curBuildingId = 0;
                _buildingType = value;
            }
            get { return _buildingType; }
        }

		public int curBuildingId = 0;
        public List<BusinessBuildingData> serverBuildingDataList;
        public List<ApartmentData> serverApartmentDataList;
        public List<TenantDemand> serverTenantDataList;
        public bool houseRedPot = false;
        public Dictionary<int, RedPotData> redPotDic;
		public float serviceOverFxTime = 0.5f;
		/// <summary>
		/// Depth of the level-up title, written by the building logic and used for scroll targeting
		/// and the minimum content height.
		/// </summary>
		public float addToPos = 0;
		/// <summary>
		/// Running y cursor for vertical layout; it starts negative and each placed row subtracts
		/// its height.
		/// </summary>
		public float typesetting = 0;
		public float LineUpFxTime = 0.75f;
		public Dictionary<int, bool> reformingDic;
        /// <summary>
        /// Minimum visible height used when clamping the title and sizing content; it starts at 0
        /// and is set elsewhere.
        /// </summary>
        public float showArea = 0;
		public float addFurnTime = 0.5f;
		/// <summary>
		/// Upgrade-description types already shown by SetLvUpAttr, so each type appears once.
		/// </summary>
		public List<int> showPassiveIdList = new List<int>();

		//服务缓存
		public Dictionary<int, BuildingServiceData> buildingServiceDic = new Dictionary<int, BuildingServiceData>();
		/// <summary>
		/// Kept in step with buildingServiceDic: both are added in GetThemeBuildingPrefab and
		/// cleared in RecoveryBuildingServices.
		/// </summary>
		public Dictionary<int, Transform> serviceItemDic = new Dictionary<int, Transform>();
		private Stack<BuildingServiceData> buildingServiceStack = new Stack<BuildingServiceData>();
        //整备缓存
        private List<LineUpTenantData> LineUpThemesList = new List<LineUpTenantData>();
        /// <summary>
        /// LineUpThemesList holds the queue icons in use, and this stack holds the parked ones.
        /// </summary>
        private Stack<LineUpTenantData> LineUpThemesStack = new Stack<LineUpTenantData>();
		//升级缓存
		public LevelUpFrameData lvUpFrame = null;
		/// <summary>
		/// House level-up frames by building; the single building frame lvUpFrame is kept apart
		/// from this list.
		/// </summary>
		public List<LevelUpFrameData> lvUpframeList = new List<LevelUpFrameData>();
		//建筑改造
		public Dictionary<int, FitUpItemData> houseFitUpDic = new Dictionary<int, FitUpItemData>();
		public Dictionary<int, Transform> fitupItemDic = new Dictionary<int, Transform>();
		//升级Item
		List<LevelUpItemData> LevelUpItemList = new List<LevelUpItemData>();
		//租客位置
		public List<SlotItemData> slotItemList = new List<SlotItemData>();
		//升级特效
		private List<GameObject> lockTipFxList;
		/// <summary>
		/// Effects registered by SetNorFx, each with a run time and a total time.
		/// </summary>
		public List<NorFxData> norFxList;
		//升级特效
		public List<AddFurnFxData> addFurnList = new List<AddFurnFxData>();
		//缓存
		/*****************************************************************************/
		private Stack<LevelUpItemData> LevelUpItemStack = new Stack<LevelUpItemData>();
		private Stack<SlotItemData> SlotItemStack = new Stack<SlotItemData>();
		private Stack<LevelUpFrameData> lvUpframeStack = new Stack<LevelUpFrameData>();
		private Stack<FitUpItemData> FitUpStack = new Stack<FitUpItemData>();
		public List<Effect_ExpendMaterial> costFxList = new List<Effect_ExpendMaterial>();
		private Stack<Effect_ExpendMaterial> costFxStack = new Stack<Effect_ExpendMaterial>();
	
		//触控滑动
		public ScrollRect scroll;
        /// <summary>
        /// Set by the drag handlers in SetBtnScroll; clicks check it so that a drag does not
        /// trigger them.
        /// </summary>
        public bool draging = false;
        //访问数据
        public Transform botBtnTran;
        /// <summary>
        /// Icon tint for a selected bottom button.
        /// </summary>
        private Color sltColor = new Color(0.3f, 0.3f, 0.45f);

        /// <summary>
        /// Scratch values for SortTenant and SetLvUpAttr, overwritten on each call.
        /// </summary>
        private int moreCount = 0;
        private int sortIndex = 0;
        private float width = 0;
        /// <summary>
        /// Loads every config table, picks the dialog config, groups decoration and
        /// upgrade-description configs by building, and takes the server building, apartment and
        /// tenant lists from BattleModel.
        /// </summary>
        public ServiceModel(Tiny.Asset.ResourceLoader _loader)
        {
            loader = _loader;
            buildingConfigDic = ConfigManager.Instance.GetDatas<BuildingBaseConfig>();
            buildingUpConfigDic = ConfigManager.Instance.GetDatas<BuildingUpgradeConfig>();
            requireConfigDic = ConfigManager.Instance.GetDatas<RentRequireConfig>();
            tenantConfigDic = ConfigManager.Instance.GetDatas<RentTenantConfig>();
            buildingUpDecConfigDic = ConfigManager.Instance.GetDatas<BuildingUpgradeDecConfig>();
            fitUpConfigDic = ConfigManager.Instance.GetDatas<BuildingDecorationConfig>();
            proficiencyConfigDic = ConfigManager.Instance.GetDatas<BuildingServiceLevelUpConfig>();
            itemConfigDic = ConfigManager.Instance.GetDatas<ItemConfig>();
            var dialogConfigDic = ConfigManager.Instance.GetDatas<RentDialogConfig>();
            foreach (RentDialogConfig dialog in dialogConfigDic.Values)
            {
                if (dialog.Dialog == 2)
                {
                    dialogConfig = dialog;
                    break;
                }
            }
            fitUpRelationIdDic = new Dictionary<int, List<BuildingDecorationConfig>>();
            // Grouping example: decoration configs with BuildingId 5, 5 and 7 give {5: [a, b], 7:
            // [c]}, in enumeration order.
            foreach (var fitup in fitUpConfigDic.Values)
            {
                if (!fitUpRelationIdDic.ContainsKey(fitup.BuildingId))
                {
                    var fitList = new List<BuildingDecorationConfig>();
                    fitUpRelationIdDic.Add(fitup.BuildingId, fitList);
                }
                fitUpRelationIdDic[fitup.BuildingId].Add(fitup);
            }

            buildingUpRelationIdDic = new Dictionary<int, List<BuildingUpgradeDecConfig>>();
            foreach (var buildingUp in buildingUpDecConfigDic.Values)
            {
                if (!buildingUpRelationIdDic.ContainsKey(buildingUp.BuildingId))
                {
                    var upList = new List<BuildingUpgradeDecConfig>();
                    buildingUpRelationIdDic.Add(buildingUp.BuildingId, upList);
                }
                buildingUpRelationIdDic[buildingUp.BuildingId].Add(buildingUp);
            }
            
            serverBuildingDataList = BattleModel.Instance.GetServerBuildDatas();
            serverApartmentDataList = BattleModel.Instance.GetServerApartmentDatas();
            serverTenantDataList = BattleModel.Instance.GetServerTenantDatas();

            redPotDic = new Dictionary<int, RedPotData>();
			reformingDic = new Dictionary<int, bool>();
			lockTipFxList = new List<GameObject>();
            norFxList = new List<NorFxData>();
        }

		/// <summary>
		/// Caches a house button's child nodes from an existing transform.
		/// </summary>
		public void InitHouseBtn(HouseBtnData data, Transform tran)
		{
            data.tran = tran;
            data.btn = EventTriggerListenerPlus.Get(tran);
            data.norTran = tran.Find("Nor");
            data.sltTran = tran.Find("Slt");
            data.icon = tran.Find("Icon").GetComponent<Image>();
			data.redPot = tran.Find("RedPot");
		}

		public void InitBuildingBtn(BuildingBtnData data, Transform tran)
		{
            data.tran = tran;
            data.btn = EventTriggerListenerPlus.Get(tran);
            data.noneTran = tran.Find("None");
            // A building button builds its content from the BotBtn prefab under its own transform
            // and reads the child nodes from that instance.
            var go = loader.Instantiate(ServicePrefabName.BotBtn, data.tran);
            data.contentTran = go.transform;
            data.contentTran.localPosition = Vector3.zero;
            data.norTran = data.contentTran.Find("Nor");
            data.sltTran = data.contentTran.Find("Slt");
            data.icon = data.contentTran.Find("Icon").GetComponent<Image>();
            data.redPot = data.contentTran.Find("RedPot");
		}

		/// <summary>
		/// Returns the entry for a service id. An existing entry only gets its order flag updated,
		/// without a text, cost or parent refresh. A new entry is popped from the pool or created,
		/// parented to root, filled from the require config and registered in both dictionaries.
		/// </summary>
		public BuildingServiceData GetThemeBuildingPrefab(int serviceId, Transform root, bool order = true, bool spe = false)
        {
            if (buildingServiceDic.ContainsKey(serviceId))
            {
                buildingServiceDic[serviceId].order = order;
                return buildingServiceDic[serviceId];
            }
            BuildingServiceData itemData;
            if (buildingServiceStack.Count != 0)
                itemData = buildingServiceStack.Pop();
            else
                itemData = CreatBuildingServiceData();
            itemData.serviceId = serviceId;
            itemData.tran.SetParent(root, false);
            RentRequireConfig require = requireConfigDic[serviceId];
            itemData.title.text = require.RequireName;
            itemData.icon.sprite = MonoSingleton<GameManager>.Instance.LoadSprite(require.RequireIcon);
			itemData.order = order;

            //奖励显示状态显示
            itemData.glodIcon.gameObject.SetActive(require.RequireReward.Contains(98000.ToString()));
            // Gold value is the normal tenant reward from BattleModel, formatted by
            // Tools.MoneyChange.
            itemData.glodVal.text = Tools.MoneyChange((long)BattleModel.Instance.CountNormlTenantReward(serviceId));
            // The cost block starts 10 units after the end of the gold text: Profit.x + glodVal.x
            // + preferredWidth + 10.
            itemData.costTran.rectTransform.anchoredPosition
                = new Vector2(itemData.ProfitTran.rectTransform.anchoredPosition.x + itemData.glodVal.rectTransform.anchoredPosition.x + itemData.glodVal.preferredWidth + 10f, itemData.costTran.rectTransform.anchoredPosition.y);

            if (!string.IsNullOrEmpty(require.RequireConsume))
            {
                // RequireConsume has the form "id_count"; for example, "3001_5" gives matId 3001
                // and a base count of 5, which the service's consumable buff then adjusts.
                var cost = require.RequireConsume.Split('_');
                itemData.matId = int.Parse(cost[0]);
                itemData.costIcon.sprite = MonoSingleton<GameManager>.Instance.LoadSprite(itemConfigDic[itemData.matId].Icon2);
                var Buff = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.Service, BuffEffectType.ChangeConsumable, itemData.serviceId);
                itemData.matCount = ContextBase<TechnologyContext>.Instance.CountBuffValue(int.Parse(cost[1]), Buff);
                itemData.costVal.text = itemData.matCount.ToString();
                // A buffed count of 0 hides the cost block; matCount 0 also makes Servicing skip
                // the material check.
                itemData.costTran.gameObject.SetActive(itemData.matCount > 0);
                itemData.costVal.color = GameData.Instance.CheckGeneralItem(itemData.matId, itemData.matCount) ? new Color(0.2f, 0.2f, 0.2f, 1) : new Color(1, 0, 0, 1);
            }
            else
                itemData.costTran.gameObject.SetActive(false);

            SetProficiency(itemData, serviceId);
            // Add throws on a repeated id; this is reached only when buildingServiceDic lacked the
            // key, and serviceItemDic is cleared alongside it.
            buildingServiceDic.Add(serviceId, itemData);
            serviceItemDic.Add(serviceId, itemData.tran);
            return itemData;
        }

        /// <summary>
        /// Pre-creates count entries on the pool stack, so later GetThemeBuildingPrefab calls pop
        /// them instead of instantiating.
        /// </summary>
        public void InitBuildingServiceItem(int count)
        {
            for (int i = 0; i < count; i++)
            {
                var itemData = CreatBuildingServiceData();
                buildingServiceStack.Push(itemData);
            }
        }

        /// <summary>
        /// Instantiates the ThemeBuilding prefab and caches its nodes. The entry button and the
        /// go-to button both forward drags to the scroll, and the overflow marker starts hidden.
        /// </summary>
        public BuildingServiceData CreatBuildingServiceData()
        {
            var itemData = new BuildingServiceData();
            var go = loader.Instantiate(ServicePrefabName.ThemeBuilding);
            itemData.tran = go.transform as RectTransform;
            itemData.lockFrame = itemData.tran.Find("LockFrame");
            itemData.btn = EventTriggerListenerPlus.Get(itemData.tran);
            SetBtnScroll(itemData.btn);
            itemData.icon = itemData.tran.Find("Icon/Image").GetComponent<Image>();
            itemData.unlockTran = itemData.tran.Find("Unlock");
            itemData.title = itemData.tran.Find("Unlock/Title").GetComponent<Text>();
            itemData.ProfitTran = itemData.tran.Find("Unlock/Profit").GetComponent<Text>();
            itemData.glodIcon = itemData.tran.Find("Unlock/Profit/GlodIcon") as RectTransform;
            itemData.glodVal = itemData.tran.Find("Unlock/Profit/GlodVal").GetComponent<Text>();
            itemData.costTran = itemData.tran.Find("Unlock/Cost").GetComponent<Text>();
            itemData.costIcon = itemData.tran.Find("Unlock/Cost/Icon").GetComponent<Image>();
            itemData.costVal = itemData.tran.Find("Unlock/Cost/Val").GetComponent<Text>();
            itemData.expProgress = itemData.tran.Find("Unlock/ProgressFrame/Progress").GetComponent<Image>();
            itemData.expedImage = itemData.tran.Find("Unlock/ProgressFrame/Image").GetComponent<Image>();
            itemData.lvText = itemData.tran.Find("Unlock/Lv").GetComponent<Text>();
            itemData.expVal = itemData.tran.Find("Unlock/ProgressFrame/Text").GetComponent<Text>();
            itemData.themesTran = itemData.tran.Find("Unlock/LineUp");
            itemData.otherTran = itemData.tran.Find("Unlock/OtherPeople");
            itemData.otherTran.localScale = Vector3.zero;
            itemData.otherCount = itemData.tran.Find("Unlock/OtherPeople/Count").GetComponent<Text>();
            itemData.lockTran = itemData.tran.Find("Lock");
            itemData.lockText = itemData.tran.Find("Lock/Text").GetComponent<Text>();
            itemData.gotoTargetBtn = EventTriggerListenerPlus.Get(itemData.tran.Find("Lock/GotoTarget"));
            SetBtnScroll(itemData.gotoTargetBtn);
            return itemData;
        }

        /// <summary>
        /// Fills the proficiency bar from the server service data, which may be null.
        /// </summary>
        public void SetProficiency(BuildingServiceData itemData, int serviceId)
        {
            ServiceData proficiencyData = BattleModel.Instance.GetServerServiceData(serviceId);
            SetProficiencyByServiceData(itemData, proficiencyData, false);
        }

        public void SetProficiencyByServiceData(BuildingServiceData itemData, ServiceData proficiencyData, bool lvUp)
        {
            // A service without server data shows "0 / 99" and an empty bar.
            if (proficiencyData == null)
            {
                itemData.expVal.text = "0 / 99";
                itemData.expProgress.rectTransform.sizeDelta = new Vector2(0, itemData.expProgress.rectTransform.sizeDelta.y);
                return;
            }
            var lvConfig = proficiencyConfigDic[proficiencyData.lvId];
            // NextTypeId -1 marks the top level, which shows its own buff icon; other levels show
            // the next level's icon.
            if (lvConfig.NextTypeId == -1)
                itemData.expedImage.sprite = MonoSingleton<GameManager>.Instance.LoadSprite(lvConfig.UnlockBUFFICON);
            else
            {
                var nextConfig = proficiencyConfigDic[lvConfig.NextTypeId];
                itemData.expedImage.sprite = MonoSingleton<GameManager>.Instance.LoadSprite(nextConfig.UnlockBUFFICON);
            }
            var curExp = proficiencyData.proficiency;
            var maxExp = lvConfig.Proficiency;
            itemData.lvText.text = "Lv." + lvConfig.Level;
            if (maxExp != -1)
            {
                itemData.expVal.text = curExp + " / " + maxExp;
                // Bar width is curExp / maxExp × 417; for example, 30 / 120 gives 104.25. A maxExp
                // of -1 means top level and fills the full 417.
                itemData.expProgress.rectTransform.sizeDelta = new Vector2((float)curExp / maxExp * 417f, itemData.expProgress.rectTransform.sizeDelta.y);
            }
            else
            {
                itemData.expVal.text = "已满级";
                itemData.expProgress.rectTransform.sizeDelta = new Vector2(417f, itemData.expProgress.rectTransform.sizeDelta.y);
            }
        }

		//整备
		public LineUpTenantData GetLineUpTheme()
        {
            // Pops a queue icon or creates one at 0.8 scale; every returned icon is tracked in
            // LineUpThemesList until recovered.
            LineUpTenantData prefabData;
            if (LineUpThemesStack.Count != 0)
                prefabData = LineUpThemesStack.Pop();
            else
            {
                prefabData = new LineUpTenantData();
                var go = loader.Instantiate(ServicePrefabName.ThemePeople);
                prefabData.tran = go.transform as RectTransform;
                prefabData.frame = prefabData.tran.Find("Icon").GetComponent<Image>();
                prefabData.icon = prefabData.tran.Find("Icon/Image").GetComponent<Image>();
				prefabData.count = prefabData.tran.Find("Count").GetComponent<Text>();
				prefabData.tran.localScale = Vector3.one * 0.8f;
			}
            LineUpThemesList.Add(prefabData);
            return prefabData;
        }

        /// <summary>
        /// Shows at most four queue icons, with the first one leftmost; the overflow marker shows
        /// the rest as a count.
        /// </summary>
        public void SortTenant(BuildingServiceData serviceData)
        {
            // For example, with 6 icons, moreCount is 2, the marker reads 2 and only the first 4
            // are positioned; the icons beyond them are not repositioned.
            moreCount = serviceData.themesList.Count - 4;
            if (moreCount > 0)
            {
                //有超出
                serviceData.otherTran.localScale = Vector3.one;
                serviceData.otherCount.text = moreCount.ToString();
                sortIndex = 4;
            }
            else
            {
                serviceData.otherTran.localScale = Vector3.zero;
                sortIndex = serviceData.themesList.Count;
            }
            // x = (sortIndex - i - 1) × -60: with 3 icons, positions are -120, -60 and 0.
            for (int i = 0; i < sortIndex; i++)
                serviceData.themesList[i].tran.anchoredPosition = new Vector2((sortIndex - i - 1) * -60f, 0);
        }

		/// <summary>
		/// Creates the single building level-up frame on the first call; later calls return at once
		/// and ignore root.
		/// </summary>
		public void GetBuildingLvUpFrame(Transform root)
		{
			if (lvUpFrame != null)
				return;
			lvUpFrame = CreatLvUpFrame();
			lvUpFrame.tran.SetParent(root, false);
		}

		/// <summary>
		/// Returns the house frame already tagged with this buildingId, or else a pooled or new
		/// frame added to the list. That frame's buildingId is not set here, so the caller must set
		/// it for later lookups to find it.
		/// </summary>
		public LevelUpFrameData GetHouseLvUpFrame(int buildingId)
		{
			var dada = lvUpframeList.Find(a => a.buildingId.Equals(buildingId));
			if(dada != null)
				return dada;
			if (lvUpframeStack.Count != 0)
				dada = lvUpframeStack.Pop();
			else
				dada = CreatLvUpFrame();
			lvUpframeList.Add(dada);
			return dada;
		}

		/// <summary>
		/// Instantiates the ServiceLevel prefab and caches its nodes; the level-up button forwards
		/// drags to the scroll.
		/// </summary>
		private LevelUpFrameData CreatLvUpFrame()
        {
            var itemData = new LevelUpFrameData();
            var go = loader.Instantiate(ServicePrefabName.ServiceLevel);
            itemData.tran = go.transform as RectTransform;
            itemData.frame = go.transform.Find("Frame") as RectTransform;
            itemData.icon = go.transform.Find("Icon/Image").GetComponent<Image>();
            itemData.name = go.transform.Find("Name").GetComponent<Text>();
            itemData.lvTran = go.transform.Find("Lv") as RectTransform;
            itemData.lv = go.transform.Find("Lv/Text").GetComponent<Text>();
            itemData.norBtnTran = go.transform.Find("LevelUpBtn/Nor");
            itemData.sltBtnTran = go.transform.Find("LevelUpBtn/Slt");
            itemData.lvUpBtn = EventTriggerListenerPlus.Get(go.transform.Find("LevelUpBtn"));
            SetBtnScroll(itemData.lvUpBtn);
            itemData.norLv = itemData.norBtnTran.Find("Lv").GetComponent<Text>();
            itemData.sltCost = itemData.sltBtnTran.Find("Cost").GetComponent<Text>();
            itemData.itemsTran = go.transform.Find("Items") as RectTransform;
            itemData.tipTran = go.transform.Find("UnLockTip") as RectTransform;
            itemData.tipText = go.transform.Find("UnLockTip/Text").GetComponent<Text>();
            return itemData;
        }

		/// <summary>
		/// Pops or creates an attribute row and tracks it as live; its id is assigned by the
		/// caller.
		/// </summary>
		public LevelUpItemData GetLvUpItem()
		{
			LevelUpItemData grid;
			if (LevelUpItemStack.Count != 0)
				grid = LevelUpItemStack.Pop();
			else
				grid = CreatLevelUpItem();
			LevelUpItemList.Add(grid);
			return grid;
		}

		private LevelUpItemData CreatLevelUpItem()
        {
            var grid = new LevelUpItemData();
            var go = loader.Instantiate(ServicePrefabName.BuildingUpdateItem);
            grid.tran = go.transform as RectTransform;
            grid.icon = go.transform.Find("Icon/Image").GetComponent<Image>();
            grid.title = go.transform.Find("Title").GetComponent<Text>();
            grid.content = go.transform.Find("Content").GetComponent<Text>();
            grid.arrow = go.transform.Find("Arrow") as RectTransform;
            grid.upValueTran = go.transform.Find("UpValue") as RectTransform;
            grid.upValue = go.transform.Find("UpValue/Text").GetComponent<Text>();
            grid.needLvTran = go.transform.Find("Lv");
            grid.needLv = go.transform.Find("Lv/Text").GetComponent<Text>();
            return grid;
        }
		/// <summary>
		/// First live row with this id, or null; ids come from SetLvUpAttr.
		/// </summary>
		public LevelUpItemData GetLvUpItemById(int id)
		{
			return LevelUpItemList.Find(a => a.id.Equals(id));
		}

		/// <summary>
		/// Returns the first live row whose id is in list, or null when none matches.
		/// </summary>
		public LevelUpItemData GetLvUpItemLinkService(List<int> list, int id)
		{
            foreach (var item in LevelUpItemList)
            {
                if (list.Contains(item.id))
                    return item;
            }
            return null;
		}

        /// <summary>
        /// Pops or creates a slot item and tracks it in slotItemList, in the order slots were
        /// taken.
        /// </summary>
        public SlotItemData GetSlotItem()
        {
            SlotItemData slotItemData;
            if (SlotItemStack.Count > 0)
                slotItemData = SlotItemStack.Pop();
            else
            {
                slotItemData = new SlotItemData();
                var go = loader.Instantiate(ServicePrefabName.SlotItem);
                slotItemData.tran = go.transform as RectTransform;
                slotItemData.icon = go.transform.Find("Icon").GetComponent<Image>();
                slotItemData.time = go.transform.Find("Time").GetComponent<Text>();
                slotItemData.tenantTran = go.transform.Find("Tenant");
                slotItemData.tenantFrame = go.transform.Find("Tenant/Frame").GetComponent<Image>();
                slotItemData.tenantIcon = go.transform.Find("Tenant/Image").GetComponent<Image>();
                slotItemData.fxTran = go.transform.Find("SlotFx");
                // Reading .material gives this renderer its own material instance, so each slot's
                // _CD value is independent.
                Material mat = go.transform.Find("SlotFx/CD").GetComponent<MeshRenderer>().material;
                slotItemData.fxMat = mat;
                slotItemData.fxBlast = go.transform.Find("SlotFx/Blast");
            }
            slotItemList.Add(slotItemData);
            return slotItemData;
        }
        /// <summary>
        /// First slot with tenantId 0, in slotItemList order, or null when every slot is occupied.
        /// </summary>
        public SlotItemData GetSlotItemWithIndex()
        {
            foreach (var slot in slotItemList)
            {
                if (slot.tenantId != 0)
                    continue;
                else
                    return slot;
            }
            return null;
        }
        /// <summary>
        /// Passing 0 matches the first free slot, because free slots carry tenantId 0.
        /// </summary>
        public SlotItemData GetSlotItemById(int tenantId)
        {
            foreach (var slot in slotItemList)
            {
                if (slot.tenantId.Equals(tenantId))
                    return slot;
            }
            return null;
        }

        public Effect_ExpendMaterial GetCostFx()
        {
            Effect_ExpendMaterial effect;
            if (costFxStack.Count != 0)
                effect = costFxStack.Pop();
            else
            {
                GameObject go = loader.Instantiate(ServicePrefabName.CostFloatFx);
                effect = go.GetComponent<Effect_ExpendMaterial>();
                // A new effect recovers itself through this callback; RecoveryCostFx ignores it if
                // RecoveryCostFxs has already taken it back.
                effect.callback = () => { RecoveryCostFx(go.transform); };
            }
            costFxList.Add(effect);
            return effect;
        }

        /// <summary>
        /// One fit-up item per tenant; an existing one is returned unchanged, and a new or pooled
        /// one gets the tenant id and an empty wait text.
        /// </summary>
        public FitUpItemData GetFitUpItem(int tenantId)
        {
            if (houseFitUpDic.ContainsKey(tenantId))
                return houseFitUpDic[tenantId];
            FitUpItemData itemData;
            if (FitUpStack.Count != 0)
                itemData = FitUpStack.Pop();
            else
                itemData = CreatFitUpItem();
            itemData.tenantId = tenantId;
            itemData.waitTime.text = string.Empty;
            houseFitUpDic.Add(itemData.tenantId, itemData);
            fitupItemDic.Add(itemData.tenantId, itemData.tran);
            return itemData;
        }

		/// <summary>
		/// Instantiates the RoomTaskItem prefab, caches its nodes and forwards drags to the scroll.
		/// </summary>
		private FitUpItemData CreatFitUpItem()
		{
			var itemData = new FitUpItemData();
			var go = loader.Instantiate(ServicePrefabName.RoomTaskItem);
			itemData.tran = go.transform as RectTransform;
			itemData.btn = EventTriggerListenerPlus.Get(itemData.tran);
			SetBtnScroll(itemData.btn);
			itemData.icon = go.transform.Find("Icon/Image").GetComponent<Image>();
			itemData.title = go.transform.Find("Title").GetComponent<Text>();
			itemData.lvTran = go.transform.Find("Lv") as RectTransform;
			itemData.lv = go.transform.Find("Lv/Text").GetComponent<Text>();
			itemData.profit = go.transform.Find("Profit").GetComponent<Text>();
			itemData.glodTran = go.transform.Find("Profit/Image");
			itemData.typeIconNew = go.transform.Find("Content/TypeIconNew");
			itemData.typeIconChe = go.transform.Find("Content/TypeIconChe");
			itemData.content = go.transform.Find("Content/Text").GetComponent<Text>();
			itemData.waitTime = go.transform.Find("WaitTime").GetComponent<Text>();
			itemData.clearTran = go.transform.Find("ClearMask");
			return itemData;
		}

		
		/// <summary>
		/// Parks every service entry and clears its queue list, overflow marker and material
		/// fields. The queue icons themselves are returned separately by RecoveryLineUpThemes.
		/// </summary>
		public void RecoveryBuildingServices()
        {
            foreach (var item in buildingServiceDic.Values)
            {
                item.themesList.Clear();
                item.otherTran.localScale = Vector3.zero;
				item.matId = 0;
				item.matCount = 0;
                item.tran.SetParent(pool, false);
                buildingServiceStack.Push(item);
            }
            buildingServiceDic.Clear();
            serviceItemDic.Clear();
        }

        /// <summary>
        /// Parks every queue icon in use.
        /// </summary>
        public void RecoveryLineUpThemes()
        {
            foreach (var item in LineUpThemesList)
            {
                item.tran.SetParent(pool, false);
                LineUpThemesStack.Push(item);
            }
            LineUpThemesList.Clear();
        }

        /// <summary>
        /// Parks the first queue icon with this tenant id; does nothing if there is none.
        /// </summary>
        public void RecoveryLineUpTheme(int tenantId)
        {
            LineUpTenantData LineUpTenant = null;
            foreach (var s in LineUpThemesList)
            {
                if (s.tenantId.Equals(tenantId))
                {
                    LineUpTenant = s;
                    break;
                }
            }
            if (LineUpTenant == null)
                return;
            LineUpTenant.tran.SetParent(pool, false);
            LineUpThemesStack.Push(LineUpTenant);
            LineUpThemesList.Remove(LineUpTenant);
        }

        /// <summary>
        /// Parks every attribute row with id reset to 0, and destroys all lock-tip effects.
        /// </summary>
        public void RecoveryLevelUpItems()
        {
            foreach (var item in LevelUpItemList)
            {
                item.id = 0;
                item.tran.SetParent(pool, false);
                LevelUpItemStack.Push(item);
            }
            LevelUpItemList.Clear();
            // Reverse order keeps RemoveAt indices valid while the list shrinks.
            for (var i = lockTipFxList.Count - 1; i >= 0; --i)
            {
                RecoveryItem(lockTipFxList[i]);
                lockTipFxList.RemoveAt(i);
            }
        }

        /// <summary>
        /// The transform must belong to a live row; otherwise Find returns null and the next line
        /// throws.
        /// </summary>
        public void RecoveryLevelUpItem(Transform tran)
        {
            LevelUpItemData data = LevelUpItemList.Find(a => a.tran.Equals(tran));
            data.id = 0;
            data.tran.SetParent(pool, false);
            LevelUpItemStack.Push(data);
            LevelUpItemList.Remove(data);
        }

        /// <summary>
        /// Lock-tip effects are destroyed through the loader rather than pooled.
        /// </summary>
        public void RecoveryLevelUpFx()
        {
            for (var i = lockTipFxList.Count - 1; i >= 0; --i)
            {
                RecoveryItem(lockTipFxList[i]);
                lockTipFxList.RemoveAt(i);
            }
        }

        /// <summary>
        /// Clears each slot's tenant, icons, time text, effect and timers before parking it, so
        /// recycled slots count as free.
        /// </summary>
        public void RecoverySlotItems()
        {
            foreach (var item in slotItemList)
            {
                item.tenantId = 0;
                item.icon.gameObject.SetActive(false);
                item.tenantTran.gameObject.SetActive(false);
                item.time.text = string.Empty;
                item.fxTran.gameObject.SetActive(false);
                item.cacheTime = 0;
                item.runTime = 0;
                item.tran.SetParent(pool, false);
                SlotItemStack.Push(item);
            }
            slotItemList.Clear();
        }

        /// <summary>
        /// Parks every house frame with buildingId reset to 0, so GetHouseLvUpFrame cannot match
        /// them by building.
        /// </summary>
        public void RecoveryLevelUpFrames()
        {
            foreach (var Frame in lvUpframeList)
            {
                Frame.buildingId = 0;
                Frame.tran.SetParent(pool, false);
                lvUpframeStack.Push(Frame);
            }
            lvUpframeList.Clear();
        }

        public void RecoveryLevelUpFrame(LevelUpFrameData data)
        {
            data.buildingId = 0;
            data.tran.SetParent(pool, false);
            lvUpframeStack.Push(data);
            lvUpframeList.Remove(data);
        }

        /// <summary>
        /// Parks every fit-up item with its tenant and building reset, and empties both fit-up
        /// dictionaries.
        /// </summary>
        public void RecoveryFitUps()
        {
            foreach (var fitUpItem in houseFitUpDic.Values)
            {
                fitUpItem.tenantId = 0;
                fitUpItem.buildingId = 0;
                fitUpItem.tran.SetParent(pool, false);
                FitUpStack.Push(fitUpItem);
            }
            houseFitUpDic.Clear();
            fitupItemDic.Clear();
        }

        /// <summary>
        /// An unknown tenant id is ignored.
        /// </summary>
        public void RecoveryFitUp(int tenantId)
        {
            if (!houseFitUpDic.ContainsKey(tenantId))
                return;
            var fitUpItem = houseFitUpDic[tenantId];
            fitUpItem.tenantId = 0;
            fitUpItem.buildingId = 0;
            fitUpItem.tran.SetParent(pool, false);
            FitUpStack.Push(fitUpItem);

            houseFitUpDic.Remove(tenantId);
            fitupItemDic.Remove(tenantId);
        }

        /// <summary>
        /// Parks every cost effect currently in costFxList.
        /// </summary>
        public void RecoveryCostFxs()
        {
            foreach (var item in costFxList)
            {
                item.transform.SetParent(pool, false);
                costFxStack.Push(item);
            }
            costFxList.Clear();
        }
        public void RecoveryCostFx(Transform tran)
        {
            var effect = costFxList.Find(a => a.transform.Equals(tran));
            if (effect == null)
                return;
            effect.transform.SetParent(pool, false);
            costFxStack.Push(effect);
            costFxList.Remove(effect);
        }

        /// <summary>
        /// Destroys the instance through the loader.
        /// </summary>
        public void RecoveryItem(GameObject go)
        {
            loader.DestroyInstance(go, 0);
        }

        /// <summary>
        /// Returns most pooled UI at once; level-up rows and house frames are not included.
        /// </summary>
        public void RecoveryVary()
        {
            RecoveryBuildingServices();
            RecoveryLineUpThemes();
            RecoveryLevelUpFx();
            RecoverySlotItems();
            RecoveryFitUps();
            RecoveryCostFxs();
        }

        #region 工具
		/// <summary>
		/// True when houseName contains the current room id as a substring.
		/// </summary>
		public bool IsDisplayed(string houseName)
		{
			return houseName.Contains(MonoSingleton<BuildManager>.Instance.curHouse.roomId.ToString());
		}

		//模型展示
		public void DisplayHouse(string housePreStr, ApartmentData data)
		{
			// Builds the house, enters display state and places the cameras. It then hides all
			// furniture at decoration positions, shows furniture recorded for the apartment, and
			// applies pending fit-up swaps for this building.
			House house = MonoSingleton<BuildManager>.Instance.CreateHouse(housePreStr);
			MonoSingleton<BuildManager>.Instance.OnEnterDisplayState(house);
			MonoSingleton<BuildManager>.Instance.cameraCrtl.transform.localPosition = new Vector3(1000, 0, 0);
			MonoSingleton<BuildManager>.Instance.cameraCrtl.transform.localEulerAngles = Vector3.zero;
			// The camera moves back as the screen ratio grows: (ratio - 1) × 15 × (0, 1, 2.4). A
			// ratio of 1.2 adds (0, 3, 7.2), placing the camera at (0, 18.27, 35.36).
			var pos = (MonoSingleton<UIManager>.Instance.screenRatio - 1) * 15 * new Vector3(0, 1, 2.4f);
			MonoSingleton<BuildManager>.Instance.camera3D.transform.localPosition = new Vector3(0, 15.27f, 28.16f) + pos;
			MonoSingleton<BuildManager>.Instance.camera3D.transform.localEulerAngles = new Vector3(35, 180, 0);
			MonoSingleton<BuildManager>.Instance.cameraCrtl.HideFixedWall(house.containRoom);
			// Throws KeyNotFoundException if the building has no decoration configs.
			var fitItemList = fitUpRelationIdDic[data.buildingId];
			var posList = new List<int>();
			foreach (var fitup in fitItemList)
			{
				foreach (var ids in fitup.PositionId)
				{
					if (!posList.Contains(ids))
						posList.Add(ids);
				}
			}
			var furnList = house.containRoom.furnitureCtrlList;
			foreach (var furn in furnList)
			{
				if (!posList.Contains(furn.eId))
					continue;
				furn.gameObject.SetActive(false);
			}

			// Position 0 marks an empty record and is skipped; a missing furniture piece only
			// logs.
			foreach (var item in data.furnitureList)
			{
				if (item.position.Equals(0))
					continue;
				var tempFur = furnList.Find(a => a.eId == item.position);
				if (tempFur != null)
					tempFur.gameObject.SetActive(true);
				else
					UnityEngine.Debug.Log("Show Error" + item.position);
			}

			// A swap with a nonzero oId hides the old piece and then shows the new one; the
			// lookups expect both ids to exist in the room.
			foreach (var furnItem in ServiceServer.fitUpFurnDic.Values)
			{
				if (!furnItem.buildingId.Equals(data.buildingId))
					continue;
				if (furnItem.oId != 0)
				{
					var go = furnList.Find(a => a.eId == furnItem.oId);
					go.gameObject.SetActive(false);
				}
				var go1 = furnList.Find(a => a.eId == furnItem.nId);
				go1.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Leaves the 3D display state started by DisplayHouse.
		/// </summary>
		public void ExitHouse()
		{
			MonoSingleton<BuildManager>.Instance.OnExitDisplayState();
		}
        
		/// <summary>
		/// Applies a tenant's finished fit-up to the room on display; it does nothing when the
		/// tenant has no pending entry or the building's prefabs do not mention the current room
		/// id.
		/// </summary>
		public void ResetHouseFurn(int tenantId)
		{
			if (!ServiceServer.fitUpFurnDic.ContainsKey(tenantId)) return;
			FitUpFurnData furnData = ServiceServer.fitUpFurnDic[tenantId];
			BuildingBaseConfig buildingConfig = buildingConfigDic[furnData.buildingId];

            if (!buildingConfig.Prefabs.Contains(MonoSingleton<BuildManager>.Instance.curHouse.roomId.ToString()))
                return;

			List<Furniture> furnList = MonoSingleton<BuildManager>.Instance.curHouse.containRoom.furnitureCtrlList;
            Furniture furniture = furnList.Find(a => a.eId == furnData.nId);
            //替换旧家具
            if (furnData.oId != 0)
            {
                var oldFurn = furnList.Find(a => a.eId == furnData.oId);
                oldFurn.gameObject.SetActive(false);
                // A replacement spawns a show effect at the new piece's position under pool's
                // parent and registers it through SetNorFx.
                GameObject go = loader.Instantiate(ServicePrefabName.ShowFurnFx, pool.parent);
                go.transform.position = furniture.transform.position;
                SetNorFx(go, 1);
            }                
            else
            {
				// A new piece with no predecessor is queued in addFurnList with time 0 and set to
				// the Unlock state.
				AddFurnFxData data = new AddFurnFxData();
				data.tenantId = tenantId;
				data.item = furniture;
				data.time = 0;
				addFurnList.Add(data);
                furniture.SetState(FurnitureState.Unlock);
            }
            furniture.gameObject.SetActive(true);
		}

		/// <summary>
		/// Shows the unlock tip when CheckBuildingLvUpToTip fails and returns whether the upgrade
		/// is unlocked.
		/// </summary>
		public bool UnlockDevelopTip(LevelUpFrameData frame, BuildingUpgradeConfig nextLvConfig)
		{
			var unLock = CheckBuildingLvUpToTip(nextLvConfig);
			if(!unLock)
			{
				frame.tipTran.gameObject.SetActive(true);
				var tipConfig = ConfigManager.Instance.Get<TipsConfigData>(9900001);
				var skipConfig = ConfigManager.Instance.Get<SkipConfigData>(nextLvConfig.SkipID);
				frame.tipText.text = skipConfig.SkipDec;
				// The text is 10 units wider than its preferred width and the background 40 wider;
				// a preferred width of 200 gives 210 and 240.
				var width = frame.tipText.preferredWidth;
				frame.tipText.rectTransform.sizeDelta = new Vector2(width + 10, frame.tipText.rectTransform.sizeDelta.y);
				frame.tipTran.sizeDelta = new Vector2(width + 40, frame.tipTran.sizeDelta.y);
				return false;
			}
			frame.tipTran.gameObject.SetActive(false);

			return true;
		}

		/// <summary>
		/// Requires the BuildingUpgrade module; a nonzero SkipID also needs its develop info
		/// unlocked, while SkipID 0 adds no requirement.
		/// </summary>
		public bool CheckBuildingLvUpToTip(BuildingUpgradeConfig nextLvConfig)
		{
			if(!ModuleUnlockManager.Instance.IsModuleUnlock(ModuleType.BuildingUpgrade, true))
				return false;

			if (nextLvConfig.SkipID != 0 && !MonoSingleton<GameManager>.Instance.IsUnLockDevelopInfo(nextLvConfig.SkipID))
				return false;
			
			return true;
		}

		/// <summary>
		/// Checked in order: drag in progress, develop unlock, player level, currency. Only the
		/// develop failure leaves the view: it closes the view and opens the skip target.
		/// </summary>
		public bool CheckBuildingLvUp(BuildingUpgradeConfig nextLvConfig, bool unlockDevelop, int costId, int costCount)
		{
			if (draging)
				return false;

			if (!unlockDevelop)
			{
				BattleServerSignal.CloseServiceViewSignal.Dispatch();
				MonoSingleton<GameManager>.Instance.OpenContextFromConfig(nextLvConfig.SkipID);
				return false;
			}

			if (GameData.Instance.playerInfo.level < nextLvConfig.UnlockLevel)
			{
				PopupBoxManager.ShowFlutterPopupBox(string.Format("玩家等级不足{0}级", nextLvConfig.UnlockLevel));
				return false;
			}

			// A currency shortfall shows a popup and the time-limited gift box.
			if (!GameData.Instance.CheckMoney(costId, costCount))
			{
				PopupBoxManager.ShowFlutterPopupBox("货币不足");
				MonoSingleton<AdManager>.Instance.ShowTimeLimitGiftPopupBox(2001);
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Uses +=, so wiring the same listener twice would forward each drag twice; pooled items
		/// are wired once at creation. scroll must be assigned before any drag.
		/// </summary>
		public void SetBtnScroll(EventTriggerListenerPlus btn)
		{
			btn.onBeginDrag += (g, e) => { scroll.OnBeginDrag(e); draging = true; };
			btn.onDrag += (g, e) =>
			{
				scroll.OnDrag(e);
			};
			btn.onEndDrag += (g, e) => { scroll.OnEndDrag(e); draging = false; };
		}

		/// <summary>
		/// Deselects the selected house button and any other selected building buttons, selects btn
		/// and records it in botBtnTran. The Equals check keeps btn itself from being deselected
		/// first.
		/// </summary>
		public void SwitchAllBtn(HouseBtnData btn, HouseBtnData houseBtn, List<BuildingBtnData> buildingBtnList)
		{
			if (houseBtn.slting && !btn.tran.Equals(houseBtn.tran))
				SetBtnState(houseBtn, false);
			foreach (var sltBtn in buildingBtnList)
			{
				if (!sltBtn.slting || btn.tran.Equals(sltBtn.tran))
					continue;
				SetBtnState(sltBtn, false);
			}
			SetBtnState(btn, true);
			botBtnTran = btn.tran;
		}

		/// <summary>
		/// Selected buttons show the Slt node and the sltColor tint; others show Nor with a white
		/// icon.
		/// </summary>
		public void SetBtnState(HouseBtnData btn, bool slt)
		{
			btn.slting = slt;
			if (!slt)
			{
				btn.norTran.localScale = Vector3.one;
				btn.sltTran.localScale = Vector3.zero;
				btn.icon.color = Color.white;
			}
			else
			{
				btn.norTran.localScale = Vector3.zero;
				btn.sltTran.localScale = Vector3.one;
				btn.icon.color = sltColor;
			}
		}

		/// <summary>
		/// Parses an integer string and formats it through Tools.MoneyChange; non-integer text
		/// throws.
		/// </summary>
		public string ChangeValue(string valStr)
		{
			var val = int.Parse(valStr);
			return Tools.MoneyChange(val);
		}

		/// <summary>
		/// Plays a warning sound and spawns a lock-tip effect on the row with this id. It only logs
		/// when no row has that id, which happens if SetLvUpAttr has not filled the frame.
		/// </summary>
		public void GetLockFxTip(int serviceId)
		{
			var data = GetLvUpItemById(serviceId);
			if (data == null)
			{
				UnityEngine.Debug.Log("id 异常 " + serviceId);
				return;
			}
			AudioManager.Instance.PlayEffect("ui_warning");
			GameObject go = loader.Instantiate(ServicePrefabName.LockTipFx, data.tran);
			go.transform.position = data.tran.position;
			lockTipFxList.Add(go);
		}
		public void GetLockFxTipByHouse(int serviceId, int buildingId)
		{
			// The lookup key is serviceId + buildingId, matching the id SetLvUpAttr gives rows of
			// buildings whose Type is not 1.
			var data = GetLvUpItemById(serviceId + buildingId);
			if (data == null)
			{
				UnityEngine.Debug.Log("建筑入住数量id 异常 " + buildingId + " " + serviceId);
				return;
			}
			AudioManager.Instance.PlayEffect("ui_warning");
			GameObject go = loader.Instantiate(ServicePrefabName.LockTipFx, data.tran);
			go.transform.position = data.tran.position;
			lockTipFxList.Add(go);
		}

		//负资源特效
		public void SetNorFx(GameObject fx, float time)
        {
            // Registers an effect with runTime 0 and totalTime 1.
            NorFxData item = new NorFxData();
            item.fx = fx;
            item.runTime = 0;
            item.totalTime = 1;
            norFxList.Add(item);
        }

        //升级界面
        public void SetLvUpFrame(LevelUpFrameData frame, BuildingUpgradeConfig upgradeConfig, Action btnAction)
        {
            // 建筑图标
            frame.icon.sprite = MonoSingleton<GameManager>.Instance.LoadAsset<Sprite>(upgradeConfig.BuildingIcon);
            // The level label sits 10 units after the end of the name text.
            frame.lvTran.anchoredPosition = new Vector2(frame.name.rectTransform.anchoredPosition.x + frame.name.preferredWidth + 10, frame.lvTran.anchoredPosition.y);
            var curLv = upgradeConfig.Level;
            frame.lv.text = "Lv." + curLv;
            //是否达到最高等级
            if (upgradeConfig.LevelId != 0)
            {
                // LevelId 0 marks the top level, which hides the tip and both buttons in the else
                // branch.
                BuildingUpgradeConfig nextLvConfig = buildingUpConfigDic[upgradeConfig.LevelId];
				// The upgrade is available only when the player reaches the next level's
				// UnlockLevel and UnlockDevelopTip passes.
				var unlock = GameData.Instance.playerInfo.level >= nextLvConfig.UnlockLevel;
				var unlockDevelop = UnlockDevelopTip(frame, nextLvConfig);
				unlock &= unlockDevelop;
                // 检查是否满足升级条件
                frame.norBtnTran.gameObject.SetActive(!unlock);
                // Available shows the cost button; otherwise the other button shows the required
                // player level.
                frame.sltBtnTran.gameObject.SetActive(unlock);
                // Cost has the form "type_value" and both parts are parsed as integers.
                var cost = nextLvConfig.Cost.Split('_');
                var costType = int.Parse(cost[0]);
                var costVal = int.Parse(cost[1]);
                if (unlock)
                {
                    frame.sltCost.text = Tools.MoneyChange(costVal);
                    // An unaffordable cost is tinted red but the button stays active;
                    // CheckBuildingLvUp rejects the click.
                    if (!GameData.Instance.CheckMoney(costType, costVal))
					{
						frame.sltCost.color = new Color(0.8f, 0.2f, 0.2f, 1);
					}
					else
					{
						frame.sltCost.color = Color.white;
					}
				}	
                else
                    frame.norLv.text = "等级 " + nextLvConfig.UnlockLevel;

                // Conditions are checked again on click, since level and currency may change after
                // the frame was filled; the develop flag is the one captured here.
                frame.lvUpBtn.onClick = (a, b) =>
                {
                    if (!CheckBuildingLvUp(nextLvConfig, unlockDevelop, costType, costVal))
                        return;
                    AudioManager.Instance.PlayEffect("fw_build_upgrade");
                    btnAction?.Invoke();
                };

            }
            else
            {
                // At the top level, the tip and both buttons are hidden.
                frame.tipTran.gameObject.SetActive(false);
                frame.norBtnTran.gameObject.SetActive(false);
                frame.sltBtnTran.gameObject.SetActive(false);
            }
        }

        //属性变化
        public float SetLvUpAttr(LevelUpFrameData frame, int buildingId, int curLv)
        {
            // Adds one row per description type whose level range contains curLv and returns the
            // frame height. Rows start at depth 128 and step 95; three rows sit at -128, -223 and
            // -318, giving 413.
            width = 128f;
            showPassiveIdList.Clear();
            // Throws KeyNotFoundException if the building has no upgrade-description configs.
            var configList = buildingUpRelationIdDic[buildingId];
            var baseConfig = buildingConfigDic[buildingId];
            foreach (var item in configList)
            {
                // The first config of each type in list order wins; later ones of the same type
                // are skipped.
                if (showPassiveIdList.Contains(item.Type))
                    continue;
                if (item.BuildingLeveRange1 > curLv || item.BuildingLeveRange2 < curLv)
                    continue;
                showPassiveIdList.Add(item.Type);
                LevelUpItemData data = GetLvUpItem();
                // Type 1 buildings key rows by RentRequireId; others add BuildingId, which is the
                // key GetLockFxTipByHouse builds.
                data.id = baseConfig.Type == 1 ? item.RentRequireId : item.RentRequireId + item.BuildingId;
                data.icon.sprite = MonoSingleton<GameManager>.Instance.LoadAsset<Sprite>(item.BUpgradeIcon);
                data.title.text = item.Name;
                // "#" markers are stripped from the description texts before display.
                data.content.text = item.BUpgradeDEC.Replace("#", string.Empty);
                var tip = !string.IsNullOrEmpty(item.AUpgradeDEC);
                data.arrow.gameObject.SetActive(tip);
                data.upValueTran.gameObject.SetActive(tip);
                if (tip)
                {
                    // The arrow sits 10 after the content text, and the new value 37 after the
                    // arrow.
                    data.arrow.anchoredPosition = new Vector2(data.content.rectTransform.anchoredPosition.x + data.content.preferredWidth + 10, data.arrow.anchoredPosition.y);
                    data.upValueTran.anchoredPosition = new Vector2(data.arrow.anchoredPosition.x + 27 + 10, data.upValueTran.anchoredPosition.y);
                    data.upValue.text = item.AUpgradeDEC.Replace("#", string.Empty);
                }
                data.needLvTran.gameObject.SetActive(!string.IsNullOrEmpty(item.UnlockDEC));
                data.needLv.text = item.UnlockDEC;
                data.tran.SetParent(frame.itemsTran, false);
                data.tran.anchoredPosition = new Vector2(0, -width);
                width += 95f;
            }
            // The frame background is stretched to the final height, which SortLvUp later reads
            // back from sizeDelta.
            frame.frame.sizeDelta = new Vector2(frame.frame.sizeDelta.x, width);
            return width;
        }
        #endregion
    }
}
