using UnityEngine;
using UnityEngine.EventSystems;
using Tiny.Utility;
using UnityEngine.UI;
using Tiny.LOG;
using Tiny.Asset;
using ll.extension;
using Tiny.UIFrame;
using Tiny.Config;
using static ProtoVO;

namespace Tiny.Gamelogic
{
    public class TenantModel : Tiny.UIFrame.ViewModelBase
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }
    }
}
