namespace FenvaDex.Union
{
    /// <summary>
    /// 开放登录内部能力
    /// </summary>
    public enum LGLoginType
    {
        /// <summary>
        /// 访客登录
        /// </summary>
        LOGIN_TYPE_VISITOR = 0x01,
        /// <summary>
        /// 抖音登陆
        /// </summary>
        LOGIN_TYPE_DY = 0x03,
        /// <summary>
        /// 手机号登陆
        /// </summary>
        LOGIN_TYPE_PHONE = 0x04,
        /// <summary>
        /// Apple登录
        /// </summary>
        LOGIN_TYPE_APPLE = 0x05
    }
    
    /// <summary>
    /// 调用方式
    /// </summary>
    public enum LGLoginInvokeMode
    {
        /// <summary>
        /// 正常登录
        /// </summary>
        NormalLogin = 1,
        /// <summary>
        /// 账户绑定
        /// </summary>
        AccountBind = 2,
        /// <summary>
        /// 账户切换
        /// </summary>
        SwitchAccount = 3,
    }
}
