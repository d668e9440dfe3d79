/*
 * Empty view model for the tenant demand window; initialization only defers to the base class.
 */
using Tiny.UIFrame;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// model
    /// </summary>
    public class TenantAllDemandModel : ViewModelBase
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

        }
    }
}
