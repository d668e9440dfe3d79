/*
 * Slot sorting by Z position or by sorting order.
 */
namespace DragonBones
{
    public enum SortingMode
    {
        SortByZ = 0,
        SortByOrder = 1
    }
}
