namespace FenvaDex.Union
{
	public class LGSplashAdRequestParams : LGBaseAdRequestParams
	{
		public string androidDefaultAdId;

		public string defaultCodeId => androidDefaultAdId;
		
		public string iosDefaultAdId;

		/// <summary>
		/// 等待时间建议在 3000ms ~ 5000ms 之间。
		/// </summary>
		public int  timeOut = 3000;
	}
}
