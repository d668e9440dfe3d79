/*
 * Static signal channels that carry tenant and house events to listeners without direct
 * references. Tenant2D dispatches the tenant signals from Init, ShowSprite, HideSprite and
 * OnDestroy, passing itself. The int signals carry an id for clicks on a house or a tenant.
 */
using UnityEngine;
using strange.extensions.signal.impl;
namespace Tiny.Battle
{
    public class BattlesSignal
    {
        /// <summary>
        /// These are static fields, so a listener added here stays registered for the life of the
        /// app domain unless it is removed.
        /// </summary>
        public static strange.extensions.signal.impl.Signal<Tenant2D> onRemoveTenant = new strange.extensions.signal.impl.Signal<Tenant2D>();

        public static strange.extensions.signal.impl.Signal<Tenant2D> onAddTenant = new strange.extensions.signal.impl.Signal<Tenant2D>();

        public static strange.extensions.signal.impl.Signal<Tenant2D> onShowTenant = new strange.extensions.signal.impl.Signal<Tenant2D>();
        public static strange.extensions.signal.impl.Signal<Tenant2D> onHideTenant = new strange.extensions.signal.impl.Signal<Tenant2D>();

        /// <summary>
        /// 点击房子    1、显示面板
        /// </summary>
        public static strange.extensions.signal.impl.Signal<int> onClickHouse = new strange.extensions.signal.impl.Signal<int>();

        /// <summary>
        /// 点击租客
        /// </summary>
        public static strange.extensions.signal.impl.Signal<int> onClickTenant = new strange.extensions.signal.impl.Signal<int>();
    }
}
