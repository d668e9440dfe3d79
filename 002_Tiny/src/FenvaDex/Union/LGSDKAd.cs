/*
 * Static entry point returning the shared LGMediationAdService instance from Singeton.
 */
namespace FenvaDex.Union {
	public class LGSDKAd {
		public static LGMediationAdService MediationAdService {
			get {
				return Singeton<LGMediationAdService>.Instance;
			}
		}
	}
}
