using Assets.Sources.ViewModels;
using Tiny.UIFrame;

namespace Assets.Sources.Views
{
    /// <summary>
    /// Test view of the uMVVM sample, bound to TestViewModel; Install reveals it and MyContext
    /// reports it as its view type.
    /// </summary>
    public class TestView : UnityGuiView<TestViewModel>
    {
    }
}
