/*
 * Handles a tenant staring at goods. Start decides whether the tenant likes the current goods and
 * announces the result through the LikeGoods signal. Remove dispatches that signal again with its
 * last flag false. The component's own Update runs the step.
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
    /// 租客盯着物体思考
    /// </summary>
    [Component(typeof(CTenantLooking))]
    public class TenantLookingSystem : ComponentSystem<CTenantLooking>
    {
        protected override void Start(CTenantLooking data)
        {
            base.Start(data);
            data.Start(data);

            TenantData td = (TenantData)data.Data;
            bool isLike = false;
            if (td.CurGoods != null)
            {
                if (td.MaxCultureAttr == CultureAttrType.None) { isLike = td.CurGoods.ConfigData.Technology > 0; }
                else if (td.MaxCultureAttr == CultureAttrType.Entertainment) { isLike = td.CurGoods.ConfigData.Entertainment > 0; }
                else if (td.MaxCultureAttr == CultureAttrType.Natural) { isLike = td.CurGoods.ConfigData.Natural > 0; }
                else if (td.MaxCultureAttr == CultureAttrType.Art) { isLike = td.CurGoods.ConfigData.Art > 0; }
                else if (td.MaxCultureAttr == CultureAttrType.Sport) { isLike = td.CurGoods.ConfigData.Sport > 0; }

                Singleton<SignalManager>.Instance.LikeGoods.Dispatch(td, isLike, true);
            }
        }
        protected override void Update(CTenantLooking data, float deltaTime)
        {
            base.Update(data, deltaTime);
            data.Update(data, deltaTime);
        }
        protected override void Remove(CTenantLooking data)
        {
            base.Remove(data);
            TenantData td = (TenantData)data.Data;
            Singleton<SignalManager>.Instance.LikeGoods.Dispatch(td, true, false);
        }
    }
}
