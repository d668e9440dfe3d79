/*
 * A timed CState tenant action that holds a food object.
 */
namespace Tiny.Gamelogic
{
    using Tiny.Asset;

    public class CTenantIceboxFood : CState<CTenantIceboxFood>
    {
        public FreeObject Food;
    }
}
