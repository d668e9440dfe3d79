/*
 * View model for the map that adds one integer bindable property, OnTest, to the base
 * initialization.
 */
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class MapModel : ViewModelBase
    {
        //初始化调用
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        public readonly BindableProperty<int> OnTest = new BindableProperty<int>();
    }
}
