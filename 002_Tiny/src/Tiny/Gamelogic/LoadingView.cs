using Tiny.UIFrame;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// Loading界面(过场遮挡)
    /// </summary>
    public class LoadingView : UnityGuiView<LoadingModel>
    {
    }
}
