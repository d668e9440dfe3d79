/*
 * Lists every tenant's demands in a scrollable window, rich tenants (RentType 3) first, under a
 * header with the current and maximum tenant counts and two money totals. OnInitialize finds the
 * content root and wires the close button. It then either shows the empty notice or orders the
 * tenants into m_tds, builds one TenantAllNeedView per tenant and sums the money. Each row can ask
 * for a rebuild through OnRefrash; closing disposes every row before the context closes the view.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using Tiny.UIFrame;
using Tiny.Config;
using UnityEngine;
using ProtoVO;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// view
    /// </summary>
    public class TenantAllDemandView : UnityGuiView<TenantAllDemandModel>
    {
        private List<TenantDemand> m_allTenants = Singleton<TenantDataManager2>.Instance.AllTenants;
        private List<TenantDemand> m_tds = new List<TenantDemand>();
        private List<TenantAllNeedView> m_tdsView = new List<TenantAllNeedView>(); 

        private Transform m_parent;
        protected override void Awake()
        {
            base.Awake();

        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            m_parent = transform.Find("imgbg/Scroll View/Viewport/Content");
            PointerClickListener.Get(transform.Find("imgbg/imgClose").gameObject).onClick = OnCloseClick;
            // The current count is wrapped in a green rich-text color tag; for example, 3 current
            // and 10 max show a green 3 followed by /10).
            transform.Find("imgbg/txtTenantDetail").GetComponent<Text>().text
                = "游客消费(<color=#0DF13F>" + MonoEngine.MonoSingleton<Battle.BattleModel>.Instance.CountCurTenantsNum().ToString() +
                "</color>/" + MonoEngine.MonoSingleton<Battle.BattleModel>.Instance.CountMaxTenantsNum().ToString() + ")";
            Transform txtNothing = transform.Find("imgbg/txtNothing");
            // With no tenants, only the empty notice appears; the rows and the money boxes are
            // never built.
            if (m_allTenants.Count == 0)
            {
                txtNothing.gameObject.SetActive(true);
            }
            else
            {
                LoadTenantList();
            }
        }

        private void LoadTenantList()
        {
            m_tds.Clear();
            m_tdsView.Clear();
            //先跳富豪
            for (int i = 0; i < m_allTenants.Count; i++)
            {
                var data = m_allTenants[i];
                var config = ConfigManager.Instance.Get<RentTenantConfig>(data.tenantConfId);
                if (config.RentType == 3)
                {
                    m_tds.Add(data);
                }
            }
            //然后再跳贫民
            for (int i = 0; i < m_allTenants.Count; i++)
            {
                var data = m_allTenants[i];
                var config = ConfigManager.Instance.Get<RentTenantConfig>(data.tenantConfId);
                if (config.RentType != 3)
                {
                    m_tds.Add(data);
                }
            }
            LoadView();
            LoadTenantMoney();
        }

        private void LoadView()
        {
            for(int i =0;i < m_tds.Count; i++)
            {
                // Each row gets OnRefrash as its callback and loads its UI through this view's
                // resourceLoader under the scroll content.
                TenantAllNeedView tav = new TenantAllNeedView(m_tds[i]);
                tav.OnRefrash = OnRefrash;
                tav.LoadTenantView(resourceLoader,m_parent);
                m_tdsView.Add(tav);

            }
        }
        private void LoadTenantMoney()
        {
            var money1Img = transform.Find("imgbg/imgMoney1");
            var money2Img = transform.Find("imgbg/imgMoney2");
            // The money boxes are activated only here, when at least one tenant exists.
            if (m_allTenants.Count>0)
            {
                var txtMoney1 = money1Img.Find("txtMoney").GetComponent<Text>();
                var txtMoney2 = money2Img.Find("txtMoney").GetComponent<Text>();
                int initMoney = 0;
                int completeMoney = 0;
                for (int i = 0; i < m_tds.Count; i++)
                {
                    var data = m_tds[i];
                    var config = ConfigManager.Instance.Get<RentTenantConfig>(data.tenantConfId);

                    // For each tenant, the totals add the manager's initial money and its
                    // demand-completion money for that tenant's config.
                    initMoney += Singleton<TenantDataManager2>.Instance.GetInitMoney(data.demands, config);
                    completeMoney += Singleton<TenantDataManager2>.Instance.GetDemandCompletMoney(data.demands, config);
                }
                txtMoney1.text = Tools.MoneyChange(initMoney);
                txtMoney2.text = Tools.MoneyChange(completeMoney);

                money1Img.gameObject.SetActive(true);
                money2Img.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Disposes the rows and rebuilds them from m_tds in its existing order; the tenant list is
        /// not re-read, and the money totals stay as first computed.
        /// </summary>
        private void OnRefrash()
        {
            for(int j =0;j < m_tdsView.Count; j++)
            {
                m_tdsView[j].Dispose();
            }
            m_tdsView.Clear();
            LoadView();
        }

        private void OnCloseClick(GameObject go)
        {
            // Rows are disposed before the context closes the view.
            for (int i = 0; i < m_tdsView.Count; i++)
            {
                m_tdsView[i].Dispose();
            }
            ContextBase<TenantAllDemandContext>.Instance.CloseView<TenantAllDemandView>(true);
        }
    }
}
