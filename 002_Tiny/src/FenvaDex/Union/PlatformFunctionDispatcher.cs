/*
 * Hands out one lazily created service object per feature, always the Android implementation, and
 * returns that same instance on every later call.
 */
namespace FenvaDex.Union
{
    public class PlatformFunctionDispatcher : Singeton<PlatformFunctionDispatcher>
    {
        private AbsPushService _absPushService;
        private ICustomerSystemService _customerSystemService;
        private LGAbsAccountService _accountService;
        private AbsMediationAdService _absMediationAdService;
        private AbsRedemptonService _absRedemptonService;
        private AbsFeedbackService _absFeedbackService;


        public AbsPushService GetPushService()
        {
            if (_absPushService != null)
            {
                return _absPushService;
            }

            return _absPushService = new AndroidPushService();
        }

        public ICustomerSystemService GetCustomerSystemService()
        {
            if (_customerSystemService != null)
            {
                return _customerSystemService;
            }

            return _customerSystemService = new AndroidCustomerSystemService();
        }

        public LGAbsAccountService GetAccountService()
        {
            // The ?? assignment creates the service only while the field is null, the same caching
            // that the explicit null checks above perform.
            return _accountService ?? (_accountService = new LG_Android_AccountService());
        }

        public AbsMediationAdService GetMediationAdService()
        {
            return _absMediationAdService ?? (_absMediationAdService = new AndroidMediationAdService());
        }

        public AbsRedemptonService GetRedemptionService()
        {
            // The first call constructs AndroidRedemptionService, so its Java service lookup
            // happens at that moment rather than at startup.
            return _absRedemptonService ?? (_absRedemptonService = new AndroidRedemptionService());
        }

        public AbsFeedbackService GetFeedbackService()
        {
            return _absFeedbackService ?? (_absFeedbackService = new AndroidFeedbackService());
        }
    }
}
