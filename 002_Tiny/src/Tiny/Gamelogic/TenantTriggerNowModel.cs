/*
 * View model for the trigger popup; adds nothing beyond base initialization.
 */
using Tiny.UIFrame;

namespace Tiny.Gamelogic
{
    public class TenantTriggerNowModel : ViewModelBase
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }
    }
}
