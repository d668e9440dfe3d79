// Stands in for the publisher SDK's Java side: the pay service. There is no payment channel here,
// so a pay attempt always answers unpaid and the pay-support query answers unsupported.
using UnityEngine;

namespace PublisherSdk
{
    public static class PayManager
    {
        private static readonly PayService service = new PayService();

        public static PayService getPayService()
        {
            return service;
        }
    }

    public sealed class PayService
    {
        private const int NotPaid = -1;

        public void tryPay(string order, AndroidJavaProxy callback)
        {
            callback.Invoke("onPayResult", NotPaid, "no payment channel: order not paid");
        }

        public void queryPaySupport(long totalAmount, AndroidJavaProxy callback)
        {
            callback.Invoke("onResponse", NotPaid, "no payment channel");
        }
    }
}
