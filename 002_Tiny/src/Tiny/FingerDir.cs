/*
 * Which way a guide finger points: the plain pose (to the upper left) or turned to point down.
 */
namespace Tiny
{
    public enum FingerDir
    {
        norLeft,
        down
    }
}
