/*
 * The UIManager canvas a context is parented under, from the bottom of the screen to the top.
 */
namespace Tiny.UIFrame
{
    public enum UILayer
    {
        UIBottom,
        UIMiddle,
        UITop,
        UI3DUp,
        UIPopupBox,
    }
}
