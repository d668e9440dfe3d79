using FenvaDex.Union;

namespace FenvaDex.Union
{
    /// <summary>
    /// LG SDK Extend Account | 账户扩展能力
    /// </summary>
    public static class LGSDKAccount
    {
        // 账户服务
        public static LGAccountService AccountService { get { return Singeton<LGAccountService>.Instance; } }
        // 客服系统服务
        public static LGCustomerSystemService CustomerSystemService { get { return Singeton<LGCustomerSystemService>.Instance; } }
        // 意见反馈服务
        public static LGFeedbackService FeedbackService { get { return Singeton<LGFeedbackService>.Instance; } }
        // 邮件服务
        public static LGMailService MailService { get { return Singeton<LGMailService>.Instance; } }
        // 兑换码服务
        public static LGRedemptionService RedemptionService { get { return Singeton<LGRedemptionService>.Instance; } }

    }
}
