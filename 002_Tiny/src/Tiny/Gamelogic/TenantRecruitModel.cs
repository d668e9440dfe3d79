/*
 * View model for the recruit view; it adds no state or behaviour beyond its base.
 */
using Tiny.UIFrame;

namespace Tiny.Gamelogic
{
    public class TenantRecruitModel : ViewModelBase
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }
    }
}
