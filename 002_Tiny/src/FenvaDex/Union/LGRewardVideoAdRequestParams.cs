/*
 * Reward video request parameters: user, reward name and amount, and media extra. The expected
 * image size defaults to 1080 by 1920 px.
 */
namespace FenvaDex.Union
{
	public class LGRewardVideoAdRequestParams : LGBaseAdRequestParams
	{
		public string userID;

		public string rewardName;

		public int rewardAmount;

		public string mediaExtra;

		public LGRewardVideoAdRequestParams()
		{
			expectedImageSize = new ExpectedImageSize(1080, 1920);
		}
	}
}
