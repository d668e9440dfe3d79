/*
 * Full-screen video request parameters. The expected image size defaults to 1080 by 1920 px.
 */
namespace FenvaDex.Union
{
	public class LGFullScreenVideoAdRequestParams : LGBaseAdRequestParams
	{
		public LGFullScreenVideoAdRequestParams()
		{
			expectedImageSize = new ExpectedImageSize(1080, 1920);
		}
	}
}
