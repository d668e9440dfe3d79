/*
 * Kinds of entity moving along ways; Peple and People share the value 2.
 */
namespace Tiny.Gamelogic
{
    public enum WayMoveEntityType
    {
        Car = 1,
        People = 2,
        Peple = People
    }
}
