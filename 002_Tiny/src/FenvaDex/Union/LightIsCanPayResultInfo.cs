/*
 * Plain holder for whether payment is allowed, with an error code and message.
 */
namespace FenvaDex.Union
{
    public class LightIsCanPayResultInfo
    {
        public bool IsCanPay { get; set; }

        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
