/*
 * Forwards redeem-code inquiry, confirmation and disposal to an Android implementation created in
 * the constructor, and throws NotImplementedException when none is set. Outcomes arrive through
 * the static actions on LGAbsRedemtion.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// 兑换码服务
    /// </summary>
    public class LGRedemptionService : Singeton<LGRedemptionService>
    {
        private LGAbsRedemtion _lgAbsRedemtion;

        public LGRedemptionService()
        {
            _lgAbsRedemtion = new LGAndroidRedemption();
        }

        /// <summary>
        /// The code string is forwarded unchanged with no null or empty check here, and
        /// confirmation is a separate call made with the same code.
        /// </summary>
        public void InquireRedeemCode(string code)
        {
            if (_lgAbsRedemtion != null)
            {
                _lgAbsRedemtion.InquireRedeemCode(code);
            }
            else 
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 确认兑换码已被使用，游戏需要在发放兑换码后，调用该接口，对兑换码标记为已使用
        /// </summary>
        /// <param name="code"></param>
        public void ConfirmRedeemCode(string code)
        {
            if (_lgAbsRedemtion != null)
            {
                _lgAbsRedemtion.ConfirmRedeemCode(code);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Dispose leaves the implementation referenced, so later calls still reach it.
        /// </summary>
        public void Dispose()
        {
            if (_lgAbsRedemtion != null)
            {
                _lgAbsRedemtion.Dispose();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

    }
}
