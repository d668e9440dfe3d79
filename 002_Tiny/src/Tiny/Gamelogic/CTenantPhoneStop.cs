/*
 * A timed CState tenant action that holds a phone object.
 */
namespace Tiny.Gamelogic
{
    using Tiny.Asset;

    public class CTenantPhoneStop : CState<CTenantPhoneStop>
    {
        public FreeObject Phone;
    }
}
