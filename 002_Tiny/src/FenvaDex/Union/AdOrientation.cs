/*
 * Vertical is 0 and Horizontal is 1, not the 1 and 2 used by the DTO orientation constants.
 */
namespace FenvaDex.Union
{
    public enum AdOrientation
    {
        Vertical,
        Horizontal
    }
}
