/*
 * A timed CState tenant action that holds a phone object.
 */
namespace Tiny.Gamelogic
{
    using Tiny.Asset;

    public class CTenantPhonePlaying : CState<CTenantPhonePlaying>
    {
        public FreeObject Phone;
    }
}
