/*
 * The state the guide machine is in.
 */
namespace Tiny
{
    public enum GuideState
    {
        Guide_Null,
        Guide_3
    }
}
