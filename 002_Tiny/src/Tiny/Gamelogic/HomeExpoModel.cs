/*
 * View model for the home expo view; initialization only runs the ViewModelBase setup.
 */
using Tiny.UIFrame;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 用于打开影响主界面的expo的view的model
    /// </summary>
    public class HomeExpoModel : ViewModelBase
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }
    }
}
