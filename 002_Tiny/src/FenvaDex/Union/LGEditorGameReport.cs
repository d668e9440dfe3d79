/*
 * Implements the game report contract with empty bodies, so every event call returns at once
 * without sending anything, checking arguments or throwing. Dispose likewise has nothing to
 * release.
 */
namespace FenvaDex.Union
{
    public class LGEditorGameReport : LGAbsGameReport
    {
        public override void OnEventRegister(string method, bool isSuccess)
        {
        }

        public override void OnEventLogin(string method, bool isSuccess)
        {
        }

        /// <summary>
        /// Parameters mirror the abstract signature exactly. A change to LGAbsGameReport must be
        /// repeated here and in the Android bridge for the project to compile.
        /// </summary>
        public override void OnEventPurchase(string contentType, string contentName, string contentId, int contentNumber,
            string paymentChannel, string currency, bool isSuccess, int currencyAmount)
        {
        }

        public override void OnEventAccessAccount(string accountType, bool isSuccess)
        {
        }

        public override void OnEventQuest(string questId, string questType, string questName, int questNo, bool isSuccess,
            string description)
        {
        }

        /// <summary>
        /// The level is ignored, so no range rule applies.
        /// </summary>
        public override void OnEventUpdateLevel(int level)
        {
        }

        public override void OnEventCreateGameRole(string gameRoleId)
        {
        }

        /// <summary>
        /// Accepts the virtual-currency flag and name but, like every method here, discards all
        /// arguments.
        /// </summary>
        public override void OnEventCheckOut(string contentType, string contentName, string contentId, int contentNumber,
            bool isVirtualCurrency, string virtualCurrency, string currency, bool isSuccess, int currencyAmount)
        {
        }

        public override void OnEventAddToFavorite(string contentType, string contentName, string contentId,
            int contentNumber, bool isSuccess)
        {
        }

        public override void OnEventAccessPaymentChannel(string paymentChannel, bool isSuccess)
        {
        }

        public override void OnEventAddCart(string contentType, string contentName, string contentId, int contentNumber,
            bool isSuccess)
        {
        }

        public override void OnEventViewContent(string contentType, string contentName, string contentId)
        {
        }

        public override void Dispose()
        {
        }
    }
}
