/*
 * A CWalk tenant walk that also holds a food object.
 */
namespace Tiny.Gamelogic
{
    using Tiny.Asset;

    public class CTenantFoodWalk : CWalk<CTenantFoodWalk>
    {
        public FreeObject Food;
    }
}
