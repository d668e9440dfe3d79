/*
 * Shows the tenants offered for recruitment as a grid of head icons, each with a portrait, an
 * urgent badge for special tenants and the rent they would pay. Awake asks BattleModel for server
 * tenant data, finds the icon container and makes a click anywhere on the panel close the view.
 * OnInitialize then calls LoadTenantList, which places icons into that container. LoadTenantList
 * first picks anchored positions for one to six icons by count, then instantiates one
 * TenantHeadIcon per tenant at the position with the same index.
 */
using System.Collections.Generic;
using ProtoVO;
using Tiny.Battle;
using Tiny.Config;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class TenantRecruitView : UnityGuiView<TenantRecruitModel>
    {
        /// <summary>
        /// Read from TenantDataManager2 when the view component is created; LoadTenantList takes
        /// its icon count and order from this list.
        /// </summary>
        List<TenantDemand>  m_recruitTenants = Singleton<TenantDataManager2>.Instance.RecuritTenants;

        /// <summary>
        /// Anchored positions filled by LoadTenantList, one per icon in tenant order.
        /// </summary>
        List<Vector2> m_iconPoss = new List<Vector2>();
        /// <summary>
        /// Three row heights and three column offsets for the icon grid; m_x2 keeps the float
        /// default 0, so the middle column is centred.
        /// </summary>
        private float m_y1 = -120f;
        private float m_y2 = -230f;
        private float m_y3 = -340f;
        private float m_x1 = -230f;
        private float m_x2;
        private float m_x3 = 230f;
        /// <summary>
        /// Replaced by the tenant count at the start of LoadTenantList, so the initial 6 is not
        /// what drives the layout.
        /// </summary>
        private int m_iconCount = 6;
        private int m_startOffset = 14;
        private int m_startCount = 5;
        private string m_startExx = "imgStar";

        private Transform m_iconParent;

        protected override void Awake()
        {
            base.Awake();
            BattleModel.Instance.GetServerTenantDatas();
            m_iconParent = transform.Find("imgbg");
            PointerClickListener.Get(gameObject).onClick = OnPanelClick;
        }


        protected override void OnInitialize()
        {
            base.OnInitialize();
            LoadTenantList();
        }

        private void LoadTenantList()
        {
            m_iconCount = m_recruitTenants.Count;

            if (m_iconCount == 1)
            { 
                m_iconPoss.Add(new Vector2(m_x2, m_y2));
            }
            else if (m_iconCount == 2)
            {
                // Two icons sit halfway between the centre and each side column on the middle row:
                // 0 - (0 - -230)/2 = -115 and 0 + (230 - 0)/2 = 115.
                m_iconPoss.Add(new Vector2(m_x2 - (m_x2-m_x1) / 2, m_y2));
                m_iconPoss.Add(new Vector2(m_x2 + (m_x3 - m_x2) / 2, m_y2));
            }
            else if (m_iconCount == 3)
            {
                m_iconPoss.Add(new Vector2(m_x1, m_y2));
                m_iconPoss.Add(new Vector2(m_x2, m_y2));
                m_iconPoss.Add(new Vector2(m_x3, m_y2));
            }
            else if (m_iconCount == 4)
            {
                // Four icons form a 2x2 block at x = -115 and 115 on the top (-120) and bottom
                // (-340) rows, leaving the middle row empty.
                m_iconPoss.Add(new Vector2(m_x2 - (m_x2 - m_x1)/2, m_y1));
                m_iconPoss.Add(new Vector2(m_x2 + (m_x3 - m_x2)/2, m_y1));
                m_iconPoss.Add(new Vector2(m_x2 - (m_x2 - m_x1) / 2, m_y3));
                m_iconPoss.Add(new Vector2(m_x2 + (m_x3 - m_x2) / 2, m_y3));
            }
            else if (m_iconCount == 5)
            {
                // Five icons: a full top row of three, then two on the bottom row at the half
                // offsets -115 and 115.
                m_iconPoss.Add(new Vector2(m_x1, m_y1));
                m_iconPoss.Add(new Vector2(m_x2, m_y1));
                m_iconPoss.Add(new Vector2(m_x3, m_y1));
                m_iconPoss.Add(new Vector2(m_x2 - (m_x2 - m_x1)/2, m_y3));
                m_iconPoss.Add(new Vector2(m_x2 + (m_x3- m_x2) / 2, m_y3));
            }
            else if (m_iconCount == 6)
            {
                m_iconPoss.Add(new Vector2(m_x1, m_y1));
                m_iconPoss.Add(new Vector2(m_x2, m_y1));
                m_iconPoss.Add(new Vector2(m_x3, m_y1));
                m_iconPoss.Add(new Vector2(m_x1, m_y3));
                m_iconPoss.Add(new Vector2(m_x2, m_y3));
                m_iconPoss.Add(new Vector2(m_x3, m_y3));
            }
            Debug.Log("TenantRecruitView.LoadTenantList m_iconPossCount " + m_iconPoss.Count + " m_recruitTenantsCount " + m_recruitTenants.Count);
            // Index i pairs each tenant with the position at the same index in m_iconPoss.
            for (int i = 0; i < m_iconCount; i++)
            {
                TenantDemand tenant = m_recruitTenants[i];
                RentTenantConfig config = ConfigManager.Instance.Get<RentTenantConfig>(tenant.tenantConfId);
                GameObject iconObj = resourceLoader.Instantiate("TenantHeadIcon");
                // Passing false keeps the prefab's local layout, so the anchored position set next
                // is relative to the container.
                iconObj.transform.SetParent(m_iconParent, false);
                iconObj.GetComponent<RectTransform>().anchoredPosition = m_iconPoss[i];
                iconObj.transform.Find("imgIcon").GetComponent<Image>().sprite = resourceLoader.LoadAsset<Sprite>(config.RentBust);
                Text moneyObj = iconObj.transform.Find("txtMoney").GetComponent<Text>();
                // RentType 3 marks a special tenant: it shows the urgent badge and its reward is
                // priced with CountSpecialTenantReward instead of CountNormlTenantReward.
                if (config.RentType == 3)
                {
                    iconObj.transform.Find("imgUrgent").gameObject.SetActive(true);
                }
                // Rent shown is the sum over non-extra demands of per-unit reward times
                // totalCount; for example demands of 2 × 50 and 3 × 20 give 160, and an extra
                // demand adds nothing.
                int money = 0;
                foreach (DemandDetail dd in tenant.demands)
                {
                    if (!dd.extraDemand)
                    {
                        if (config.RentType == 3)
                        {
                            money = money + BattleModel.Instance.CountSpecialTenantReward(dd.demandConfId) * dd.totalCount;
                        }
                        else
                        {
                            money = money + BattleModel.Instance.CountNormlTenantReward(dd.demandConfId) * dd.totalCount;
                        }
                    }
                }
                // The summed rent is passed through Tools.MoneyChange before display.
                moneyObj.text = Tools.MoneyChange(money);
                // Played inside the loop, so the sound is triggered once for every tenant icon.
                AudioManager.Instance.PlayEffect("zjm_recruit2", 0);
            }
        }

        private void OnPanelClick(GameObject go)
        {
            // Tapping anywhere on the panel closes the view through its context.
            TenantRecruitContext.Instance.CloseView<TenantRecruitView>();
        }
    }
}
