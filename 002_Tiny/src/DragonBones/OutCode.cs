/*
 * Clipping codes are powers of two, so Left|Top gives 5 and InSide is 0.
 */
namespace DragonBones
{
    internal enum OutCode
    {
        InSide = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8
    }
}
