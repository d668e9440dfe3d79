/*
 * Model for RewardPopupView. PopWindowContext sets showValue to the reward item list that the
 * popup displays.
 */
using System.Collections.Generic;
using Tiny.UIFrame;
using UnityEngine;


namespace Tiny.Gamelogic
{
    public class RewardPopupModel : ViewModelBase
    {
        public readonly BindableProperty<List<ProtoVO.ShowItemInfo>> showValue = new BindableProperty<List<ProtoVO.ShowItemInfo>>();
        RewardPopupView view => PopWindowContext.Instance.GetView<RewardPopupView>();
    }
}
