/*
 * Ad slot kinds, numbered in declaration order from 0 (Banner) to 3 (Feed).
 */
namespace FenvaDex.Union
{
    public enum AdSlotType
    {
        Banner,
        InteractionAd,
        Splash,
        Feed
    }
}
