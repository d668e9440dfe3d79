/*
 * Shows the player's top bar: level, stage title, experience bar, gold, tenant count and home expo
 * coins. Values arrive through Binder callbacks on PlayerInfoViewModel and through SignalManager
 * signals subscribed in Awake and removed in OnDestroy. OnEnable also reads them straight from the
 * managers. Gold and experience display can be locked by signal. While locked, changes are not
 * shown, and Update counts a 15 second timeout that unlocks and refreshes from GameData.
 * PlayerInfoType decides which groups are visible.
 */
using DG.Tweening;
using Tiny.Battle; 
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
	public class PlayerInfoView : UnityGuiView<PlayerInfoViewModel>
	{
        [UIPath("PlayerInfo")]
        public GameObject playerInfo;
        [UIPath("PlayerInfo/LevelInfo")]
        public GameObject levelInfo;
        [UIPath("PlayerInfo/LevelInfo/PlayerLevel")]
        public Text playerLevel;
        [UIPath("PlayerInfo/LevelInfo/PlayerTitle")]
        public Text playerTitle;
        [UIPath("PlayerInfo/LevelInfo/PlayerLevelBar")]
        public Image playerLevelBar;
        [UIPath("PlayerInfo/LevelInfo/PlayerExp")]
        public Text playerExp;
        [UIPath("PlayerInfo/GoldInfo")]
        public GameObject goldInfo;
        [UIPath("PlayerInfo/GoldInfo/GoldCount")]
        public Text goldCount;
        [UIPath("PlayerInfo/TenantInfo")]
        public GameObject tenantInfo;
        [UIPath("PlayerInfo/TenantInfo/TenantCount")]
        public Text tenantCount2;
        [UIPath("PlayerInfo/HomeExpoInfo")]
        public GameObject homeExpoInfo;
        [UIPath("PlayerInfo/HomeExpoInfo/Count")]
        public Text homeExpoCount;
        //是否屏蔽点击操作
        private bool isCanClick = true;

        // 是否锁定更新金币
        private bool isLockUpdateGold = false;
        // 延迟更新的时间
        private float delayUpdateGoldTime = 0f;
        // 是否锁定更新经验
        private bool isLockUpdateExp = false;
        // 延迟更新的时间
        private float delayUpdateExpTime = 0f;
        // 金币数组件的原始大小
        private float goldInfoOriginalScale;
        /// <summary>
        /// Latest experience model from the binding. It is stored even while experience is locked
        /// so unlocking can show it, and it is null until the first change.
        /// </summary>
        MainCityExpModel curMainCityExpModel;

        protected override void Awake()
        {
            base.Awake();
            goldInfoOriginalScale = goldInfo.transform.localScale.x;
            // Assigning onClick replaces any handler already on these listeners.
            PointerClickListener.Get(goldInfo).onClick = OnClickGoldInfo;
            PointerClickListener.Get(tenantInfo).onClick = OnClickTenantInfo;
            PointerClickListener.Get(homeExpoInfo).onClick = OnClickHomeExpoInfo;
            Singleton<SignalManager>.Instance.lockUpdateGold.AddListener(OnLockUpdateGold);
            Singleton<SignalManager>.Instance.lockUpdateExp.AddListener(OnLockUpdateExp);
            Singleton<SignalManager>.Instance.showMainCityPlayerInfo.AddListener(OnShowMainCityPlayerInfo);
            Singleton<SignalManager>.Instance.UpdateMainCityViewTenantCount.AddListener(OnUpdateMainCityViewTenantCount);
            Singleton<SignalManager>.Instance.SetPlayerInfoClick.AddListener(OnSetPlayerInfoClick);
            Singleton<SignalManager>.Instance.updatePlayerInfoType.AddListener(OnUpdatePlayerInfoType);
            // Each listener added here has a matching RemoveListener in OnDestroy, so a new signal
            // needs both.
            Singleton<SignalManager>.Instance.DevelopLastActivedStage.AddListener(OnDevelopLastActivedStage);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Singleton<SignalManager>.Instance.lockUpdateGold.RemoveListener(OnLockUpdateGold);
            Singleton<SignalManager>.Instance.lockUpdateExp.RemoveListener(OnLockUpdateExp);
            Singleton<SignalManager>.Instance.showMainCityPlayerInfo.RemoveListener(OnShowMainCityPlayerInfo);
            Singleton<SignalManager>.Instance.UpdateMainCityViewTenantCount.RemoveListener(OnUpdateMainCityViewTenantCount);
            Singleton<SignalManager>.Instance.SetPlayerInfoClick.RemoveListener(OnSetPlayerInfoClick);
            Singleton<SignalManager>.Instance.updatePlayerInfoType.RemoveListener(OnUpdatePlayerInfoType);
            Singleton<SignalManager>.Instance.DevelopLastActivedStage.RemoveListener(OnDevelopLastActivedStage);
        }

        /// <summary>
        /// Bindings report only changes, so each time the bar is shown it reads tenants, title,
        /// level and experience fresh. For example, 3 current and 10 maximum tenants give "3/10".
        /// This path ignores the experience lock.
        /// </summary>
        private void OnEnable()
        {
            var curTenantNum = MonoEngine.MonoSingleton<BattleModel>.Instance.CountCurTenantsNum();
            var maxTenantNum = MonoEngine.MonoSingleton<BattleModel>.Instance.CountMaxTenantsNum();
            tenantCount2.text = curTenantNum.ToString() + "/" + maxTenantNum.ToString();

            playerTitle.text = Singleton<DevelopDataManager>.Instance.GetLastActivedStage().StageConfig.Name;
            playerLevel.text = Singleton<GameData>.Instance.playerInfo.level.ToString();
            var mainCityExpIndexModel = context.GetModel<PlayerInfoViewModel>().GetMainCityExpModel();
            UpdateExp(mainCityExpIndexModel);
        }

        /// <summary>
        /// Counts down the lock timeouts set when a lock begins. At zero the lock is cleared and
        /// the value refreshed: gold inline, and experience through OnLockUpdateExp(false), with
        /// the same effect as an unlock signal.
        /// </summary>
        private void Update()
        {
            if (delayUpdateGoldTime > 0f)
            {
                delayUpdateGoldTime -= Time.deltaTime;
                if (delayUpdateGoldTime <= 0f)
                {
                    isLockUpdateGold = false;
                    PlayGoldAnim();
                }
            }

            if (delayUpdateExpTime > 0f)
            {
                delayUpdateExpTime -= Time.deltaTime;
                if (delayUpdateExpTime <= 0f)
                {
                    OnLockUpdateExp(false);
                }
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // These names match the BindableProperty fields of PlayerInfoViewModel, with the same
            // value types.
            Binder.Add<int>("Level", OnLevelPropertyValueChanged);
            Binder.Add<MainCityExpModel>("Exp", OnExpPropertyValueChanged);
            Binder.Add<long>("Gold", OnGoldPropertyValueChanged);
            Binder.Add<long>("HomeExpo", OnHomeExpoPropertyValueChanged);
        }

        /// <summary>
        /// Level is shown together with experience, so it follows the experience lock.
        /// OnLockUpdateExp(false) later rewrites it from GameData.
        /// </summary>
        private void OnLevelPropertyValueChanged(int oldValue, int newValue)
        {
            if (isLockUpdateExp)
                return;
            playerLevel.text = newValue.ToString();
        }

        private void OnExpPropertyValueChanged(MainCityExpModel oldValue, MainCityExpModel newValue)
        {
            // Stored before the lock check so the latest value is not lost while locked.
            curMainCityExpModel = newValue;
            if (isLockUpdateExp)
                return;
            UpdateExp(newValue);
        }

        private void OnGoldPropertyValueChanged(long oldValue, long newValue)
        {
            // A change that arrives while locked is dropped. Unlocking rereads the coin count from
            // GameData instead of replaying it.
            if (isLockUpdateGold)
                return;
            goldCount.text = Tools.MoneyChange(newValue);
        }
        /// <summary>
        /// Home expo coins have no lock and always update at once.
        /// </summary>
        private void OnHomeExpoPropertyValueChanged(long oldValue, long newValue)
        {
            homeExpoCount.text = Tools.MoneyChange(newValue);
        }

        /// <summary>
        /// Each click handler logs and returns while clicks are disabled through
        /// SetPlayerInfoClick. Gold clicks go to the view model's AddGold.
        /// </summary>
        private void OnClickGoldInfo(GameObject go)
        {
            if (!isCanClick)
            {
                Debug.Log("点击已屏蔽");
                return;
            }

            Debug.Log("点击添加金币按钮");
            BindingContext.AddGold();
        }

        private void OnClickTenantInfo(GameObject go)
        {
            if (!isCanClick)
            {
                Debug.Log("点击已屏蔽");
                return;
            }
            Debug.Log("点击租客按钮");
            Singleton<TenantDataManager2>.Instance.OpenTenantAllDemand();
        }
        private void OnClickHomeExpoInfo(GameObject go)
        {
            if (!isCanClick)
            {
                Debug.Log("点击已屏蔽");
                return;
            }
            Debug.Log("点击家博币按钮");
            // Opens a time-limited gift popup with id 2002; the gold button uses 2001 through the
            // view model.
            MonoSingleton<AdManager>.Instance.ShowTimeLimitGiftPopupBox(2002);
        }

        /// <summary>
        /// Writes the formatted coin count only when it differs from the text already shown.
        /// </summary>
        private void PlayGoldAnim()
        {
            string formatValue = Tools.MoneyChange(Singleton<GameData>.Instance.playerInfo.coin);
            if (goldCount.text == formatValue)
            {
                return;
            }
            goldCount.text = formatValue;
        }

        /// <summary>
        /// For example, 30 of 120 experience in the current level gives a fill of 0.25 and the text
        /// 30/120. The float casts keep the ratio fractional.
        /// </summary>
        public void UpdateExp(MainCityExpModel expModel)
        {
            if (expModel.isFullLevel)
            {
                // 满级
                playerLevelBar.fillAmount = 1;
                playerExp.text = "已满级";
            }
            else
            {
                // 未满级
                playerLevelBar.fillAmount = (float)expModel.curLevelExp / (float)expModel.curLevelFullExp;
                playerExp.text = expModel.curLevelExp + "/" + expModel.curLevelFullExp;
            }
        }

        #region 信号接口响应
        /// <summary>
        /// 延迟延后更新金币数量
        /// </summary>
        /// <param name="delayTime"></param>
        private void OnDelayUpdateGold(float delayTime)
        {
            delayUpdateGoldTime = delayTime;
        }

        /// <summary>
        /// 锁住更新金币数量
        /// </summary>
        /// <param name="isLock"></param>
        private void OnLockUpdateGold(bool isLock)
        {

            // Locking also sets a 15 second timeout, so a missing unlock signal does not leave
            // gold frozen. Locking again restarts the timeout.
            isLockUpdateGold = isLock;
            if (isLockUpdateGold == false)
            {
                PlayGoldAnim();
            }
            else
            {
                // 默认超时锁定时间
                delayUpdateGoldTime = 15f;
            }
        }
        /// <summary>
        /// 锁住更新经验
        /// </summary>
        /// <param name="isLock"></param>
        private void OnLockUpdateExp(bool isLock)
        {

            // Unlocking rewrites level from GameData and experience from the last bound model.
            // Locking sets the same 15 second timeout as gold.
            isLockUpdateExp = isLock;
            if (isLockUpdateExp == false)
            {
                playerLevel.text = Singleton<GameData>.Instance.playerInfo.level.ToString();
                if (curMainCityExpModel != null)
                {
                    UpdateExp(curMainCityExpModel);
                }
            }
            else
            {
                // 默认超时锁定时间
                delayUpdateExpTime = 15f;
            }
        }

        /// <summary>
        /// 显示主城玩家信息
        /// </summary>
        /// <param name="isShow"></param>
        private void OnShowMainCityPlayerInfo(bool isShow)
        {
            playerInfo.SetActive(isShow);
        }

        /// <summary>
        /// 当前人数,最大人数
        /// </summary>
        /// <param name="curCount"></param>
        /// <param name="maxCount"></param>
        private void OnUpdateMainCityViewTenantCount(int curCount, int maxCount)
        {
            tenantCount2.text = curCount + "/" + maxCount;
        }

        private void OnSetPlayerInfoClick(bool value)
        {
            isCanClick = value;
        }

        /// <summary>
        /// Gold is visible in every listed layout. Level and tenants show only in Default, and home
        /// expo only in HomeExpo. Message and MyHome show gold alone. Any other type leaves the
        /// groups unchanged.
        /// </summary>
        private void OnUpdatePlayerInfoType(PlayerInfoType type)
        {
            if (type == PlayerInfoType.Default)
            {
                levelInfo.SetActive(true);
                goldInfo.SetActive(true);
                tenantInfo.SetActive(true);
                homeExpoInfo.SetActive(false);
            }
            else if (type == PlayerInfoType.HomeExpo)
            {
                levelInfo.SetActive(false);
                goldInfo.SetActive(true);
                tenantInfo.SetActive(false);
                homeExpoInfo.SetActive(true);
            }
            else if (type == PlayerInfoType.Message)
            {
                levelInfo.SetActive(false);
                goldInfo.SetActive(true);
                tenantInfo.SetActive(false);
                homeExpoInfo.SetActive(false);
            }
            else if (type == PlayerInfoType.MyHome)
            {
                levelInfo.SetActive(false);
                goldInfo.SetActive(true);
                tenantInfo.SetActive(false);
                homeExpoInfo.SetActive(false);
            }
        }

        private void OnDevelopLastActivedStage(DevelopStage stage)
        {
            playerTitle.text = stage.StageConfig.Name;
        }
        #endregion

    }
}
