/*
 * Whether an ad slot can be watched now: waiting for its next offer, out of watches for the day,
 * or ready.
 */
namespace Tiny
{
    public enum AdState
    {
        CD,
        DayShowCountFull,
        CanShow
    }
}
