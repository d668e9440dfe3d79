/*
 * Empty model and view. PopWindowContext loads CommonPopView as its root, and two popups reuse
 * CommonPopModel.
 */
using Tiny.Battle;
using Tiny.Config;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class CommonPopModel : ViewModelBase
    {
    }
    public class CommonPopView: UnityGuiView<CommonPopModel>
    {
        
    }
}
