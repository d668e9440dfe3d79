using ll.extension;
using Tiny.Battle;
using Tiny.Config;
using Tiny.LOG;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static ProtoVO;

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
