/*
 * Tells the player a server request failed, with the error code the server returned.
 */
namespace Tiny
{
    public static class ErrorCodeManager
    {
        public static void Show(int errorCode)
        {
            PopupBoxManager.ShowFlutterPopupBox("错误码 " + errorCode);
        }
    }
}
