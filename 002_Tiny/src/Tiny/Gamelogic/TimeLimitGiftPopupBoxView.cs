/*
 * Time-limited gift popup bound to an AdData. When the view model's CurAdData property changes,
 * the handler caches the new data and moves the change subscription from the old data to the new
 * one. It then fills the title, description and play button count, applies per-type title
 * overrides, computes the reward, stores it back on the AdData and sets the reward icon. Each
 * later data change calls UpdateSelf, which refreshes the remaining time and closes the popup once
 * a timed gift expires.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Tiny.UIFrame;
using Tiny.Utility;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    public class TimeLimitGiftPopupBoxView : UnityGuiView<TimeLimitGiftPopupBoxViewModel>
    {
        [UIPath("Bg")] public GameObject bg;

        [UIPath("Box/CloseBtn")] public GameObject closeBtn;

        [UIPath("Box/TitleBg")] public GameObject titleBg;

        [UIPath("Box/TitleBg/Title")] public Text title;
        [UIPath("Box/TitleBg/TitleIcon1")] public GameObject titleIcon1;
        [UIPath("Box/TitleBg/TitleIcon2")] public GameObject titleIcon2;

        [UIPath("Box/Desc")] public Text desc;

        [UIPath("Box/RemainingTime")] public Text remainingTime;

        [UIPath("Box/RemainingCount")] public Text remainingCount;

        [UIPath("Box/Item")] public GameObject item;
        [UIPath("Box/Item/Icon")] public Image itemIcon;
        [UIPath("Box/Item/Count")] public Text itemCount;

        [UIPath("Box/PlayBtn")] public GameObject playBtn;
        [UIPath("Box/PlayBtn/Text")] public Text playBtnName;

        /// <summary>
        /// The AdData currently shown; UpdateSelf reads it, and OnDestroy unsubscribes from it.
        /// </summary>
        private AdData curAdData;

        protected override void Awake()
        {
            base.Awake();

            PointerClickListener.Get(bg).onClick = OnClickBg;
            PointerClickListener.Get(closeBtn).onClick = OnClickCloseBtn;
            PointerClickListener.Get(playBtn).onClick = OnClickPlayBtn;
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribing stops the AdData from calling back into a destroyed view.
            if (curAdData != null)
            {
                curAdData.dataChangeCallback -= OnDataChangeCallback;
            }
        }

        void OnDisable()
        {
            AudioManager.Instance.PlayEffect("ui_interfaceclose");
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            Binder.Add("CurAdData", new BindableProperty<AdData>.ValueChangedHandler(OnCurAdDataPropertyValueChanged));
        }

        private void OnCurAdDataPropertyValueChanged(AdData oldValue, AdData newValue)
        {
            // Cached before UpdateSelf runs, because UpdateSelf reads curAdData instead of the
            // parameter.
            curAdData = newValue;

            UpdateSelf();

            if (oldValue != null)
            {
                oldValue.dataChangeCallback -= OnDataChangeCallback;
            }

            newValue.dataChangeCallback += OnDataChangeCallback;

            remainingTime.gameObject.SetActive(false);
            title.text = newValue.config.Name;
            desc.text = newValue.config.Dec;
            // Shows the shown count against the limit; for example, "(2/5)" after two of five
            // showings.
            string extraCount = string.Format("({0}/{1})", newValue.curShowCount, newValue.config.TimesLimit);
            playBtnName.text = "获取" + extraCount;

            // Custom: Hard code
            if (newValue.typeId == 2001)
            {
                // For type 2001, the title changes only when the ad manager flags a money deficit;
                // otherwise the config name stays.
                if (MonoSingleton<AdManager>.Instance.isMoneyDeficit)
                {
                    title.text = "金钱不足";
                }
            }
            else if (newValue.typeId == 2002)
            {
                remainingTime.gameObject.SetActive(false);
                title.text = "额外的家博币";
            }
            else if (newValue.typeId == 2011 || newValue.typeId == 2021 || newValue.typeId == 2022)
            {
                // Only types 2011, 2021 and 2022 show the remaining time; every other type keeps
                // it hidden from the earlier reset.
                remainingTime.gameObject.SetActive(true);
                title.text = newValue.config.Name;
            }


            // reward define
            if (newValue.config.ModuleId == 20)
            {
                int rewardItemId = newValue.config.rewardList[0];
                int rewardRatio = newValue.config.rewardList[1];
                int rewardFixed = newValue.config.rewardList[2];
                int rewardPer = ConfigManager.Instance.Get<ExpConfig>(GameData.Instance.playerInfo.level).RewardPer;
                // Dynamic reward scaled by the level's RewardPer: with RewardPer 100, ratio 3 and
                // fixed 50, the count is 100 * 3 + 50 = 350.
                int rewardCount = rewardPer * rewardRatio + rewardFixed;
                Debug.LogFormat(
                    "----动态资源奖励 rewardPer = {0}, rewardRatio = {1}, rewardFixed = {2}, rewardCount = {3}",
                    rewardPer, rewardRatio, rewardFixed, rewardCount);

                // Written onto the AdData itself, which the view model takes from
                // AdManager.curPopupBoxAdData, so the reward values are visible to every holder of
                // that object.
                newValue.rewardTypeId = rewardItemId;
                newValue.rewardCount = rewardCount;
                itemCount.text = "X" + Tools.MoneyChange(rewardCount);
            }
            else if (newValue.config.ModuleId == 10)
            {
                Debug.LogFormat("----固定资源奖励 rewardCount = {0}", newValue.config.rewardList[1]);
                // Fixed reward: index 0 is the item id and index 1 is the count, used as is.
                newValue.rewardTypeId = newValue.config.rewardList[0];
                newValue.rewardCount = newValue.config.rewardList[1];
                itemCount.text = "X" + newValue.config.rewardList[1];
            }


            if (newValue.config.ModuleId == 20 || newValue.config.ModuleId == 10)
            {
                ItemConfig itemInfo = ConfigManager.Instance.Get<ItemConfig>(newValue.config.rewardList[0]);
                itemIcon.sprite = itemInfo.iconSprite;
            }
            else if (newValue.config.ModuleId == 70)
            {
                // Module 70 uses item 98000's icon and leaves itemCount untouched; other module
                // ids change neither the icon nor the count.
                ItemConfig itemInfo = ConfigManager.Instance.Get<ItemConfig>(98000);
                itemIcon.sprite = itemInfo.iconSprite;
            }
        }

        private void OnClickBg(GameObject go)
        {
            BindingContext.Close();
        }

        private void OnClickCloseBtn(GameObject go)
        {
            BindingContext.Close();
        }

        private void OnClickPlayBtn(GameObject go)
        {
            BindingContext.PlayAd();
        }

        private void OnDataChangeCallback(AdData data)
        {
            UpdateSelf();
        }

        public void UpdateSelf()
        {
            // Called from the property handler and on every AdData change.
            remainingTime.text = String.Format("剩余时间：{0}", curAdData.GetValidTime());

            // A Duration of 0 or less disables expiry; otherwise the popup closes (hides) as soon
            // as curValidTime reaches zero.
            if (curAdData.config.Duration > 0 && curAdData.curValidTime <= 0)
            {
                BindingContext.Close();
            }
        }
    }
}
