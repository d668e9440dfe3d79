/*
 * Keeps the shared list of activity tips shown over tenants and removes them for one tenant or all
 * at once.
 */
using System;
using System.Collections.Generic;
using Tiny;

namespace Tiny.Gamelogic
{
    public class ActivityData : Singleton<ActivityData>
    {
        public List<TenantActivityTip> activityTipList = new List<TenantActivityTip>();

        public void ClearTenant(Tiny.Battle.Tenant2D tenant)
        {
            if (activityTipList.Count == 0)
            {
                return;
            }
            // Only the first tip whose tenant equals the given one is removed; an absent tenant
            // leaves the list unchanged.
            int index = activityTipList.FindIndex((a) => { return a.tenant.Equals(tenant); });
            if (index >= 0)
            {
                activityTipList.RemoveAt(index);
            }
        }

        public void ClearTenants()
        {
            activityTipList.Clear();
        }

    }
}
