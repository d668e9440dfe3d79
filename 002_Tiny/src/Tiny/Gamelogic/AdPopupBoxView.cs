/*
 * Shows a popup for the ad held in AdManager.curPopupBoxAdData. UpdateSelf fills the title,
 * description and shown/limit count, and UpdateItem or UpdateTradeSpeedUpItem fills the reward
 * icon and amount. UpdateSelf reads AdManager's current data when it is called, so that data must
 * be set first. Tapping the background, the close button or the play button closes the popup
 * through AdPopupBoxViewModel.Close, and the play button then asks AdManager to show that ad.
 */
using Tiny.Config;
using Tiny.UIFrame;
using UnityEngine.UI;
using UnityEngine;
using Tiny.Utility;


namespace Tiny.Gamelogic
{
    public class AdPopupBoxView : UnityGuiView<AdPopupBoxViewModel>
    {
        [UIPath("Bg")] public GameObject bg;
        [UIPath("Box/CloseBtn")] public GameObject closeBtn;
        [UIPath("Box/Title")] public Text title;
        [UIPath("Box/Desc")] public Text desc;
        [UIPath("Box/ItemBg")] public GameObject itemBg;
        [UIPath("Box/ItemBg/Icon")] public Image itemIcon;
        [UIPath("Box/ItemBg/Count")] public Text itemCount;
        [UIPath("Box/PlayBtn")] public GameObject playBtn;
        [UIPath("Box/PlayBtn/Name")] public Text playBtnName;
        [UIPath("Box/PlayBtn/Count")] public Text playBtnCount;

        protected override void Awake()
        {
            base.Awake();

            // The background is a close target too, so tapping outside the box dismisses the popup
            // the same way as the close button.
            PointerClickListener.Get(bg).onClick = OnClickBg;
            PointerClickListener.Get(closeBtn).onClick = OnClickCloseBtn;
            PointerClickListener.Get(playBtn).onClick = OnClickPlayBtn;
        }

        void Start()
        {
            
        }

        void Update()
        {
            
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        void OnDisable()
        {
            // The close sound plays whenever the object is disabled, however the popup was
            // dismissed.
            AudioManager.Instance.PlayEffect("ui_interfaceclose");
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        void OnClickBg(GameObject go)
        {
            BindingContext.Close();
        }
        
        void OnClickCloseBtn(GameObject go)
        {
            BindingContext.Close();
        }

        void OnClickPlayBtn(GameObject go)
        {
            BindingContext.Close();
            // The ad id is read from AdManager after Close has run, not from any state kept in
            // this view.
            AdManager.Instance.ShowAd(AdManager.Instance.curPopupBoxAdData.typeId);
        }

        public void UpdateSelf()
        {
            AdData adData = AdManager.Instance.curPopupBoxAdData;
            title.text = adData.config.Name;
            desc.text = adData.config.Dec;
            // For example, curShowCount 2 and TimesLimit 5 show as "(2/5)".
            playBtnCount.text = $"({adData.curShowCount}/{adData.config.TimesLimit})";
        }

        public void UpdateItem(int typeId, int count)
        {
            ItemConfig itemConfig = ConfigManager.Instance.Get<ItemConfig>(typeId);
            itemIcon.sprite = itemConfig.iconSprite;
            // A count of 5 shows as "X5".
            itemCount.text = "X" + count;
        }

        public void UpdateTradeSpeedUpItem(int typeId)
        {
            TradingPointConfig tpCfg = ConfigManager.Instance.Get<TradingPointConfig>(typeId);
            // ADOutput holds "id_count", so "1001_5" gives item 1001 with count 5. A value without
            // '_' or with non-numeric parts makes the index or int.Parse throw.
            int rewardItemId = int.Parse(tpCfg.ADOutput.Split('_')[0]);
            int rewardItemNum = int.Parse(tpCfg.ADOutput.Split('_')[1]);
            UpdateItem(rewardItemId, rewardItemNum);
        }
    }
}
