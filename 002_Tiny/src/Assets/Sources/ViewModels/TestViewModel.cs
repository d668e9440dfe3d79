/*
 * Declares a view model with two bindable string properties. It logs a warning on initialize and
 * on destroy, each time after the base class has run its own step.
 */
using Tiny.UIFrame;
using UnityEngine;

namespace Assets.Sources.ViewModels
{
    public class TestViewModel : ViewModelBase
    {
        public readonly BindableProperty<string> Color = new BindableProperty<string>();
        public readonly BindableProperty<string> Name = new BindableProperty<string>();

        protected override void OnInitialize()
        {
            base.OnInitialize();


            Debug.LogWarning("初始化！");
        }

        public override void OnDestory()
        {
            base.OnDestory();
            Debug.LogWarning("销毁！");
        }
    }
}
