/*
 * Static shortcut that exposes the shared payment service instance.
 */
namespace FenvaDex.Union
{
    public static class LGSDKPay
    {
        public static LGPayService PayService => Singeton<LGPayService>.Instance;
    }
}
