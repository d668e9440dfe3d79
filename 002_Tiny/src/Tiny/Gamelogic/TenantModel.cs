/*
 * View model for the tenant screen; initialization only defers to the base class, and it holds no
 * data of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Tiny.Utility;
using UnityEngine.UI;
using Tiny.Asset;
using Tiny.UIFrame;
using Tiny.Config;
using ProtoVO;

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
