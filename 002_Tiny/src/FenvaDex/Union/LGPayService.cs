/*
 * Owns one payment backend, always the Android one created in the constructor, and forwards each
 * call to it. The NotImplementedException branches run only if that field is null, and the shown
 * code never sets it to null.
 */
namespace FenvaDex.Union
{
    using System;

    public class LGPayService : Singeton<LGPayService>
    {
        private LGAbsPay _lgAbsPay;

        public LGPayService()
        {
            _lgAbsPay = new LGAndroidPay();
        }

        public void Pay(string externalOrder)
        {
            if (_lgAbsPay != null)
            {
                _lgAbsPay.Pay(externalOrder);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public string GenerateOrderInfo(LGOrderInfoForPay lgOrderInfoForPay)
        {
            if (_lgAbsPay != null)
            {
                // Returns the signed order string synchronously. By contrast, results of Pay and
                // QueryPaySupport arrive later through LGAbsPay's static callbacks.
                return _lgAbsPay.GenerateOrderInfo(lgOrderInfoForPay);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void QueryPaySupport(long totalAmount)
        {
            if (_lgAbsPay != null)
            {
                _lgAbsPay.QueryPaySupport(totalAmount);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void Dispose()
        {
            if (_lgAbsPay != null)
            {
                _lgAbsPay.Dispose();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
