/*
 * Full-screen ad request settings whose constructor sets an expected image size of 1080 wide by
 * 1920 high.
 */
namespace FenvaDex.Union
{
    public class LGMediationFullScreenVideoAdDTO : LGMediationBaseConfigAdDTO
    {
        public LGMediationFullScreenVideoAdDTO()
        {
            expectedImageSize = new ExpectedImageSize(1080, 1920);
        }
    }
}
