/*
 * Plain holder for a pre-payment error code and message, with no behavior.
 */
namespace FenvaDex.Union
{
    public class LightBeforePayInfo
    {
        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
