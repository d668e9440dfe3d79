namespace FenvaDex.Union {
    public class LGBannerAdRequestParams : LGBaseAdRequestParams {

		/**
		 * banner广告刷新时间间隔 （毫秒） 穿山甲：当值为0时不调用自动刷新。 Yandex暂不支持，只支持通过 refreshTime 实现自动刷新。 需要大于等于 Step.REFRESH_TIMES_LOW（15）s_，小于等于 Step.REFRESH_TIMES_HIGH（120）s_（_穿山甲_banner为30）
		 */
		public int refreshTime;
		
		public bool allowShowCloseBtn = false;
	}
}
