/*
 * Drives the goods panel above a tenant's head through SignalManager signals and owns no objects
 * itself. Start caches the body view and a 2-unit upward offset. Each Update compares the tenant's
 * goods with the goods last shown and dispatches show, hide or delete signals. The panel stays up
 * only while the tenant has goods and a walk, food-walk or looking component.
 */
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine;
using Tiny.SimpleECS;
using Tiny.Asset;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客头顶面板
    /// </summary>
    [Component(typeof(CTenantHeadView))]
    public class TenantHeadViewSystem : ComponentSystem<CTenantHeadView>
    {
        protected override void Start(CTenantHeadView data)
        {
            base.Start(data);
            TenantData td = (TenantData)data.Data;
            data.BodyView = data.Entity.Get<CTenantView>();
            data.OffsetPosition = new Vector3(0, 2, 0);
            data.ShowUI = false;
        }
        protected override void Update(CTenantHeadView data, float deltaTime)
        {
            TenantData td = (TenantData)data.Data;
            if (td.CurAIBehaviour != null && td.CurGoods != null)
            {
                Vector3 uiPostion = data.BodyView.ViewTransform.position + data.OffsetPosition;
                // A new goods item always dispatches the show signal, even when the panel is
                // already up. An unchanged item is shown again only after the panel was hidden,
                // and only in the three listed states.
                if (data.CurGoods != td.CurGoods)
                {
                    data.CurGoods = td.CurGoods;
                    data.ShowUI = true;
                    Singleton<SignalManager>.Instance.TenantHeadGoodsUI.Dispatch(td, uiPostion, td.CurGoods, true);
                }
                else if (!data.ShowUI && (td.E.Has<CTenantWalk>() || td.E.Has<CTenantFoodWalk>() || td.E.Has<CTenantLooking>()))
                {
                    data.ShowUI = true;
                    Singleton<SignalManager>.Instance.TenantHeadGoodsUI.Dispatch(td, uiPostion, td.CurGoods, true);
                }
            }
            if (td.CurGoods == null && data.ShowUI)
            {
                data.ShowUI = false;
                Singleton<SignalManager>.Instance.TenantHeadGoodsUI.Dispatch(td, Vector3.zero, td.CurGoods, false);
            }
            // This runs every frame the condition holds, so the delete signal repeats. If the
            // goods change while the tenant is in none of the three states, the code above
            // dispatches show and this block dispatches delete in the same frame.
            if (td.CurGoods == null || (!(td.E.Has<CTenantWalk>() || td.E.Has<CTenantFoodWalk>() || td.E.Has<CTenantLooking>())))
            {
                data.ShowUI = false;
                Singleton<SignalManager>.Instance.TenantHeadUIDelete.Dispatch(td);
            }
        }
        protected override void Remove(CTenantHeadView data)
        {
            base.Remove(data);
            TenantData td = (TenantData)data.Data;
            Singleton<SignalManager>.Instance.TenantHeadUIDelete.Dispatch(td);
        }
    }
}
