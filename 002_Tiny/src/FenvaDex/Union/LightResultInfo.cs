/*
 * Plain property bag for one purchase result: order and transaction identifiers, a receipt, dates
 * as strings, CreateTime as a long, and result type and error fields. It does no parsing or
 * validation, so every value is whatever the code that fills it assigns.
 */
namespace FenvaDex.Union
{
    public class LightResultInfo
    {
        public long CreateTime { get; set; }

        public string TradeNo { get; set; }

        public string Receipt { get; set; }

        public string ProductID { get; set; }

        public string TransactionID { get; set; }

        public string OriginalTransactionID { get; set; }

        public string OtherVerifyParams { get; set; }

        public bool VerifyInForeground { get; set; }

        public string TransactionDate { get; set; }

        public string OriginalTransactionDate { get; set; }

        public string OutOrderNo { get; set; }

        public int ResultType { get; set; }

        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
