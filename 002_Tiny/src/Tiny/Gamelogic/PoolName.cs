/*
 * String keys for object pools; the value of each constant equals its own name.
 */
namespace Tiny.Gamelogic
{
    public class PoolName
    {
        public const string HandFood = "HandFood";
        public const string HandPhone = "HandPhone";
        public const string TenantModel = "TenantModel";
        public const string FootView = "FootView";
    }
}
