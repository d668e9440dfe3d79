/*
 * Shows a short floating tip (the "flutter" popup) through the tip view.
 */
using Tiny.Gamelogic;

namespace Tiny
{
    public static class PopupBoxManager
    {
        public static void ShowFlutterPopupBox(string content)
        {
            TipSignal.floatTipSignal.Dispatch(content);
        }
    }
}
