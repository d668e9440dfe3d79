/*
 * A view model that adds nothing beyond base initialization.
 */
using Tiny.UIFrame;

namespace Tiny.Gamelogic
{
    public class DevelopModel : ViewModelBase
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }
    }
}
