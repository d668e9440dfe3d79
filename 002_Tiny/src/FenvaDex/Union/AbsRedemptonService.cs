/*
 * Entry points for redeem-code inquiry and confirmation, with static result handlers. Results
 * arrive asynchronously, and confirmation success passes an empty string.
 */
using System;

namespace FenvaDex.Union
{
    public abstract class AbsRedemptonService
    {
        public static Action<int, string> Redemption_Inquire_OnError;
        public static Action<string> Redemption_Inquire_OnSuc;

        public static Action<int, string> Redemption_Confirm_OnError;
        public static Action<string> Redemption_Confirm_OnSuc;

        public abstract void InquireRedeemCode(string code);

        public abstract void ConfirmRedeemCode(string code);
    }
}
