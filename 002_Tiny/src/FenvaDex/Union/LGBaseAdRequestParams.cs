namespace FenvaDex.Union {
	public class LGBaseAdRequestParams
	{
		public const int ORIENTATION_VERTICAL = 1;

		public const int ORIENTATION_HORIZONTAL = 2;
		
		public bool isExpressAd;

		public int videoPlayOrientation =ORIENTATION_HORIZONTAL;

		public bool supDeepLink = true;

		/// <summary>
		/// 支持传多个,要求穿山甲SDK4.2.0.0+、优量汇1243+、PANGLE/GDT/YANDEX 支持
		/// </summary>
		public int requestAdCount = 1;

		protected LGBaseAdRequestParams()
		{
		}

		public class ExpectedImageSize
		{
			public int Width { get; set; }

			public int Height { get; set; }

			public ExpectedImageSize(int width, int height)
			{
				Width = width;
				Height = height;
			}
		}

	
		/// <summary>
		/// 期望的图片大小, 所有的单位都是px
		/// 在原生广告请求的时候，会将这些设置
		/// </summary>
		public ExpectedImageSize expectedImageSize;


		/// <summary>
		/// Android 广告位 ID
		/// </summary>
		public string android_AdId;
	
		public string codeId => android_AdId;
	
		/// <summary>
		/// iOS 平台广告位 ID
		/// </summary>
		public string ios_AdId;
	}
}
