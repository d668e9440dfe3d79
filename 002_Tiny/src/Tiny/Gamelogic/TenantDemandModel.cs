/*
 * View model for the tenant demand screen; it adds nothing to the base initialization and holds no
 * state.
 */
using Tiny.Battle;
using Tiny.Config;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ProtoVO;

namespace Tiny.Gamelogic
{
    public class TenantDemandModel : Tiny.UIFrame.ViewModelBase
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }
    }
}
