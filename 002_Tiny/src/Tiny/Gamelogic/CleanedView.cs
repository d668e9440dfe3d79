/*
 * Declares a view model holding two bindable properties, a string and an int, and an empty GUI
 * view bound to that model.
 */
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    // 页面视图数据
    public class CleanedModel : ViewModelBase
    {
        public readonly BindableProperty<string> Cleaning = new BindableProperty<string>();        
        public readonly BindableProperty<int> Clened = new BindableProperty<int>();

        public CleanedModel()
        {
        }
    }

    // 页面视图根节点
    public class CleanedView : UnityGuiView<CleanedModel>
    {
    }
}
