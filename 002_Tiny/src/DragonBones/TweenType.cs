/*
 * An internal tween state enum and a public tween curve enum, both with None as zero.
 */
namespace DragonBones
{
    internal enum TweenState
    {
        None = 0,
        Once = 1,
        Always = 2
    }

    public enum TweenType
    {
        None = 0,
        Line = 1,
        Curve = 2,
        QuadIn = 3,
        QuadOut = 4,
        QuadInOut = 5
    }
}
