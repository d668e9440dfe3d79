/*
 * Data holder for one activity tip over a tenant: its UI parts, the tenant it belongs to and
 * integer timing fields.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class TenantActivityTip 
    {
        public int typeId;
        public RectTransform tran;
        public Tiny.Battle.Tenant2D tenant;
        public Image icon;
        public EventTriggerListenerPlus btn;
        public Transform timeTran;
        public Text time;
        public int startTime;
        public int keepTime;
        public int cacheTime;
    }
}
