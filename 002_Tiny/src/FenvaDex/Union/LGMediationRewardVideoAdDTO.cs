/*
 * Reward-video request settings that add user, reward and extra fields, which default to null and
 * 0, plus a 1080 by 1920 expected image size.
 */
namespace FenvaDex.Union
{
    public class LGMediationRewardVideoAdDTO : LGMediationBaseConfigAdDTO
    {
        public string userID;
        public string rewardName;
        public int rewardAmount;
        public string mediaExtra;

        public LGMediationRewardVideoAdDTO()
        {
            expectedImageSize = new ExpectedImageSize(1080, 1920);
        }
    }
}
