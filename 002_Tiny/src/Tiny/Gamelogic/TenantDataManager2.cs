/*
 * Holds tenant recruiting and demand state for views: it stores the server's recruit list,
 * remembers which tenant or demand a view should open on, and totals money rewards for demand
 * lists. Initial rewards count only non-extra demands. Completion rewards count demands whose
 * state is 2 or that are marked complete, walking each TenantNeeds chain through Next. InitData
 * must run so that server recruit results reach OnRecuritTenant.
 */
using ProtoVO;
using System.Collections.Generic;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class TenantDataManager2 : Singleton<TenantDataManager2>
    {
        /// <summary>
        /// Replaced wholesale on each created recruit result and read by the recruit view.
        /// </summary>
        public List<TenantDemand> RecuritTenants { get; private set; } = new List<TenantDemand>();

        /// <summary>
        /// Index in AllTenants of the tenant the demand view should open on. It keeps its previous
        /// value when OpenTenantDemand finds no match.
        /// </summary>
        public int CurrentTenantDemandIndex = 0;
        public List<TenantDemand> AllTenants { get; private set; } = new List<TenantDemand>();
        public TenantDemand TenantNowDemand { get; private set; }

        /// <summary>
        /// 租客特殊的 需求
        /// </summary>
        public DemandDetail TenantNowDetail { get; private set; }

        public DemandDetail TenantNowPrivew { get; private set; }

        public void InitData()
        {
            BattleServerSignal.onInitTenants.AddListener(OnRecuritTenant);
        }

        /// <summary>
        /// Results with isCreated false are ignored. Otherwise the list is replaced and the recruit
        /// view is opened.
        /// </summary>
        private void OnRecuritTenant(List<TenantDemand> datas, bool isCreated)
        {
            if (!isCreated)
            {
                return;
            }

            RecuritTenants.Clear();
            RecuritTenants.AddRange(datas);

            Debug.Log("TenantDataManager2.OnRecuritTenant datasCount" + RecuritTenants.Count);

            ContextBase<TenantRecruitContext>.Instance.OpenView<TenantRecruitView>(true);
        }

        /// <summary>
        /// 打开租客信息
        /// </summary>
        /// <param name="tenantId">租客id</param>
        public void OpenTenantDemand(int tenantId)
        {
            // Finds the first entry with the matching tenant id; the index is set before the view
            // opens so the view can start on that tenant.
            var dds = BattleModel.Instance.GetServerTenantDatas();
            for (int i = 0; i < dds.Count; i++)
            {
                if (dds[i].tenantId == tenantId)
                {
                    CurrentTenantDemandIndex = i;
                    break;
                }
            }

            // The list obtained from BattleModel is stored for the view, along with the index
            // found above.
            AllTenants = dds;
            ContextBase<TenantDemandContext>.Instance.OpenView<TenantDemandView>(true);
        }

        public void OpenTenantRecruit()
        {
            BattleModel.Instance.ReqRecruitTenant();
        }

        /// <summary>
        /// Stores the tenant and both demand details that the trigger view reads, then opens it;
        /// privew and dd must not be null, since the log reads their ids.
        /// </summary>
        public void OpenTenantNowDemand(TenantDemand td, DemandDetail privew, DemandDetail dd)
        {
            TenantNowDemand = td;
            TenantNowDetail = dd;
            TenantNowPrivew = privew;

            Debug.Log("TenantDataManager.OpenTenantNowDemand tenantConfId " + td.tenantConfId + " privew.demandConfId "
                + privew.demandConfId + " dd.demandConfId " + dd.demandConfId);
            ContextBase<TenantTriggerNowContext>.Instance.OpenView<TenantTriggerNowView>(true);
        }

        public void OpenTenantAllDemand()
        {
            AllTenants = BattleModel.Instance.GetServerTenantDatas();
            ContextBase<TenantAllDemandContext>.Instance.OpenView<TenantAllDemandView>(true);
        }

        /// <summary>
        /// 获取初始化的money
        /// </summary>
        public int GetInitMoney(List<DemandDetail> dds, RentTenantConfig config)
        {
            // Sums the per-demand initial reward; an empty list gives 0.
            int v = 0;
            foreach (var dd in dds)
            {
                v += GetInitMoney(dd, config);
            }

            return v;
        }

        /// <summary>
        /// Uses only each entry's own Demand, not the demands linked through Next.
        /// </summary>
        public int GetInitMoney(List<TenantNeeds> dds, RentTenantConfig config)
        {
            int v = 0;
            foreach (var dd in dds)
            {
                v += GetInitMoney(dd.Demand, config);
            }

            return v;
        }

        /// <summary>
        /// 初始化中获取奖励money
        /// </summary>
        public int GetInitMoney(DemandDetail dd, RentTenantConfig config)
        {
            // Extra demands add nothing. Otherwise the reward is the per-unit reward times
            // totalCount; for example, a unit reward of 10 with a totalCount of 3 gives 30.
            int v = 0;
            if (!dd.extraDemand)
            {
                // Rent type 3 takes the special-tenant reward; every other rent type takes the
                // normal reward.
                if (config.RentType == 3)
                {
                    v += BattleModel.Instance.CountSpecialTenantReward(dd.demandConfId) * dd.totalCount;
                }
                else
                {
                    v += BattleModel.Instance.CountNormlTenantReward(dd.demandConfId) * dd.totalCount;
                }

            }
            return v;
        }

        /// <summary>
        /// 获取已经完成的需求的money
        /// </summary>
        public int GetDemandCompletMoney(List<TenantNeeds> dds, RentTenantConfig config)
        {
            int v = 0;
            foreach (var tn in dds)
            {
                var tn1 = tn;
                // Follows each chain through Next until null, so the demands behind the head are
                // counted too; Left, Right and Preview are not followed.
                while (tn1 != null)
                {
                    v += GetDemandCompletMoney(tn1.Demand, config);
                    tn1 = tn1.Next;
                }
            }

            return v;
        }

        /// <summary>
        /// 获取已经完成的需求的money
        /// </summary>
        public int GetDemandCompletMoney(List<DemandDetail> dds, RentTenantConfig config)
        {
            int v = 0;
            foreach (var dd in dds)
            {
                v += GetDemandCompletMoney(dd, config);
            }

            return v;
        }

        public int GetDemandCompletMoney(DemandDetail dd, RentTenantConfig config)
        {
            int v = 0;
            // Unlike GetInitMoney, extra demands are not excluded, so a completed extra demand
            // also earns its reward.
            if (dd.state == 2 || dd.isComplete)
            {
                if (config.RentType == 3)
                {
                    v += BattleModel.Instance.CountSpecialTenantReward(dd.demandConfId) * dd.totalCount;
                }
                else
                {
                    v += BattleModel.Instance.CountNormlTenantReward(dd.demandConfId) * dd.totalCount;
                }
            }

            return v;
        }
    }
}
