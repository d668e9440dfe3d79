/*
 * A timed CState tenant action that holds a food object.
 */
namespace Tiny.Gamelogic
{
    using Tiny.Asset;

    public class CTenantSitDownEat : CState<CTenantSitDownEat>
    {
        public FreeObject Food;
    }
}
