/*
 * Declares the payment contract, the static callbacks that backends raise, and the order record
 * used for signing. Because the callbacks are static fields, all backends share one listener per
 * event, and each assignment replaces the last.
 */
namespace FenvaDex.Union
{
    using System;

    /// <summary>
    /// LGAndroidPay is the subclass shown, and LGPayService owns one instance of it.
    /// </summary>
    public abstract class LGAbsPay : IDisposable
    {
        /// <summary>
        /// 支付回调
        /// </summary>
        public static Action<int,String> PayResultCallback;

        /// <summary>
        /// 查询支付兼容性回调
        /// </summary>
        public static Action<bool,int,string> QueryPaySupportCallback;

        /// <summary>
        /// 调起支付
        /// </summary>
        /// <param name="externalOrder">订单号信息</param>
        public abstract void Pay(string externalOrder);

        /// <summary>
        /// 获取签名
        /// </summary>
        public abstract string GenerateOrderInfo(LGOrderInfoForPay lgOrderInfoForPay);

        /// <summary>
        /// 查询支付兼容性
        /// </summary>
        /// <param name="totalAmount">预计扣款金额，单位分</param>
        public abstract void QueryPaySupport(long totalAmount);

        public abstract void Dispose();
    }

    /// <summary>
    /// 订单信息（用于生成签名）
    /// </summary>
    public class LGOrderInfoForPay
    {
        /// <summary>
        /// open_id is passed first to generateSign. IDs and amounts are strings, while trade_time
        /// and valid_time are numbers.
        /// </summary>
        public string open_id;
        /// <summary>订单号信息</summary>
        public string order_no;
        /// <summary>收费项的文案信息</summary>
        public string subject;
        /// <summary>总金额，单位：分</summary>
        public string total_amount;
        /// <summary>回调地址</summary>
        public string notify_url;
        /// <summary>道具商品的 ID</summary>
        public string product_id;
        /// <summary>商品的文案信息</summary>
        public string body;
        /// <summary>订单交易时间， Unix timestamp.</summary>
        public long trade_time;
        /// <summary>订单过期时间</summary>
        public int valid_time;
        /// <summary>自定义参数</summary>
        public string custom_callback_info;
        /// <summary>签名类型</summary>
        public string sign_type;
    }
}
