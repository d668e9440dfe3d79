/*
 * Popup for a tenant whose demand has come up: it shows the tenant's portrait, a line of speech
 * and an extra-requirement title and icon, and drops an emoji effect down the screen. The tenant
 * and demand entries are read from TenantDataManager2 when the view is created and looked up in
 * RentTenantConfig and RentRequireConfig during OnInitialize. Update then moves the effect each
 * frame, and the Look button hands the tenant back to TenantDataManager2 before closing.
 */
using ProtoVO;
using Tiny.Battle;
using Tiny.Config;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class TenantTriggerNowView : UnityGuiView<TenantTriggerNowModel>
    {
        /// <summary>
        /// Read from the manager when the view component is created; m_td drives the portrait and
        /// the Look action, m_privewdd the speech, buff and emoji.
        /// </summary>
        TenantDemand m_td = Singleton<TenantDataManager2>.Instance.TenantNowDemand;
        DemandDetail m_dd = Singleton<TenantDataManager2>.Instance.TenantNowDetail;
        DemandDetail m_privewdd = Singleton<TenantDataManager2>.Instance.TenantNowPrivew;

        Transform m_fxEmoji;
        /// <summary>
        /// Distance in anchored units the emoji effect moves down each frame.
        /// </summary>
        float m_perMovey = 16;

        protected override void Awake()
        {
            base.Awake();
        }


        protected override void OnInitialize()
        {
            base.OnInitialize();
            LoadTenantList();
        }

        private void LoadTenantList()
        {
            RentTenantConfig rentDataConfig = ConfigManager.Instance.Get<RentTenantConfig>(m_td.tenantConfId);
            Image imgbg = transform.Find("imgIconbg").GetComponent<Image>();

            imgbg.transform.Find("imgIcon").GetComponent<Image>().sprite = resourceLoader.LoadAsset<Sprite>(rentDataConfig.RentBust);
            // The speech, buff title, buff icon and emoji effect below all come from the preview
            // demand's RentRequireConfig entry.
            RentRequireConfig reqdataConfig = ConfigManager.Instance.Get<RentRequireConfig>(m_privewdd.demandConfId);
            Debug.Log("TenantTriggerNowView.LoadTenantList privewdd.demandConfId " + m_privewdd.demandConfId + " RequireConfigId " + reqdataConfig.TypeId);
            string message = reqdataConfig.TenantSpeak3;
            imgbg.transform.Find("imgTextbg/txtTips").GetComponent<Text>().text = message;


            transform.Find("Image/txtBuffDesc").GetComponent<Text>().text = reqdataConfig.ExtraRequireTitleText;
            transform.Find("Image/imgBuffIcon").GetComponent<Image>().sprite = resourceLoader.LoadSprite(reqdataConfig.ExtraRequireTitleIcon);


            // The emoji effect is parented to the popup and starts 550 units above its anchor so
            // Update can drop it downward.
            m_fxEmoji = resourceLoader.Instantiate(reqdataConfig.ExtraEmojiFlow).transform;
            m_fxEmoji.SetParent(transform, false);
            m_fxEmoji.rectTransform().anchoredPosition = new Vector2(0, 550);

            PointerClickListener.Get(transform.Find("imgClose").gameObject).onClick = OnCloseClick;
            PointerClickListener.Get(transform.Find("btnLook").gameObject).onClick = OnLookClick;
        }

        protected override void Update()
        {
            base.Update();
            // Moves 16 units per frame rather than per second, so its speed follows the frame
            // rate; after 10 frames it sits at y = 390.
            if (m_fxEmoji != null)
            {
                m_fxEmoji.rectTransform().anchoredPosition = new Vector2(m_fxEmoji.rectTransform().anchoredPosition.x, m_fxEmoji.rectTransform().anchoredPosition.y - m_perMovey);
            }
        }

        private void OnLookClick(GameObject go)
        {
            // Opens this tenant's demand before closing the popup, then signals the service view
            // to close as well.
            Singleton<TenantDataManager2>.Instance.OpenTenantDemand(m_td.tenantId);
            TenantTriggerNowContext.Instance.CloseView<TenantTriggerNowView>();
            BattleServerSignal.CloseServiceViewSignal.Dispatch();
        }

        private void OnCloseClick(GameObject go)
        {
            TenantTriggerNowContext.Instance.CloseView<TenantTriggerNowView>();
        }
    }
}
