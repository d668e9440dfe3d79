/*
 * Two behaviour point kinds, numbered by order: GoodsPoint 0, RandomPoint 1.
 */
namespace Tiny.Gamelogic
{
    public enum BehaviourPointType
    {
        GoodsPoint,
        RandomPoint
    }
}
