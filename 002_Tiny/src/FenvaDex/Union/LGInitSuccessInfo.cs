/*
 * Plain data filled by the init callback proxy from the app-log getters and handed to the game's
 * success callback.
 */
namespace FenvaDex.Union
{
    public class LGInitSuccessInfo
    {
        public string DeviceID;
        public string InstallID;
        public string SsID;
        public string UserUniqueID;
    }
}
