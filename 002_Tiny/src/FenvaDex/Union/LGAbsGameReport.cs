/*
 * Declares the game event contract shared by the Android and editor bridges and forwarded by
 * LGGameReportService. Each method takes flat primitive arguments (strings, ints and bools) in the
 * order the Android bridge passes them to Java. A reorder here must be matched in every
 * implementation and in the service.
 */
using System;

namespace FenvaDex.Union
{
    /// <summary>
    /// Counts and amounts are int, so contentNumber, questNo, level and currencyAmount carry whole
    /// numbers in the signed 32-bit range; the caller must convert a price such as 6.5 before it
    /// reaches this contract. Purchase and checkout share the first four content parameters but
    /// then differ: purchase carries a payment channel, checkout a virtual-currency flag and name.
    /// Most events include an isSuccess flag, so a failed attempt is reported through the same call
    /// as a successful one.
    /// </summary>
    public abstract class LGAbsGameReport : IDisposable
    {
        /// <summary>
        /// 注册游戏事件.
        ///埋点时字段"is_game_event"=1
        /// </summary>
        /// <param name="method">方式,如手机号、邮箱等</param>
        /// <param name="isSuccess"></param>
        public abstract void OnEventRegister(string method, bool isSuccess);

        /// <summary>
        /// 游戏登录事件.埋点时字段"is_game_event"=1
        /// </summary>
        /// <param name="method">登陆方式</param>
        /// <param name="isSuccess"></param>
        public abstract void OnEventLogin(string method, bool isSuccess);
        
        /// <summary>
        /// 购买(支付时调用)请求下单、请求支付.埋点时字段"is_game_event"=1
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="contentName"></param>
        /// <param name="contentId"></param>
        /// <param name="contentNumber"></param>
        /// <param name="paymentChannel"></param>
        /// <param name="currency">透传cp回调的currency字段</param>
        /// <param name="isSuccess"></param>
        /// <param name="currencyAmount">透传cp回调的amount字段</param>
        public abstract void OnEventPurchase(string contentType, string contentName, string contentId,
            int contentNumber, string paymentChannel, string currency, bool isSuccess, int currencyAmount);

        /// <summary>
        /// 账号验证(接入账号的关键节点)是否接入账号系统.埋点时字段"is_game_event"=1
        /// </summary>
        /// <param name="accountType">帐号类型,如手机、微博等</param>
        /// <param name="isSuccess"></param>
        public abstract void OnEventAccessAccount(string accountType, bool isSuccess);

        /// <summary>
        /// 任务完成情况.埋点时字段"is_game_event"=1
        /// </summary>
        /// <param name="questId">固定内容 应用接入的app_id</param>
        /// <param name="questType"></param>
        /// <param name="questName">任务名称，例如"过5次"、"塔防7层"、"拿1个源晶"等， 游戏内自提供.</param>
        /// <param name="questNo">任务编号，标识任务的唯一性</param>
        /// <param name="isSuccess"></param>
        /// <param name="description">description</param>
        public abstract void OnEventQuest(string questId, string questType, string questName, int questNo, bool isSuccess,
            string description);

        /// <summary>
        /// 角色升级行为(达到特定阶段的标志).埋点时字段"is_game_event"=1
        /// </summary>
        /// <param name="level"></param>
        public abstract void OnEventUpdateLevel(int level);
        
        /// <summary>
        /// 建立/公布角色
        /// </summary>
        /// <param name="gameRoleId">建立或公布角色时,游戏方提供的GameRoleId</param>
        public abstract void OnEventCreateGameRole(string gameRoleId);
        
        /// <summary>
        /// 点击购买（游戏内下单调用）
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="contentName"></param>
        /// <param name="contentId"></param>
        /// <param name="contentNumber"></param>
        /// <param name="isVirtualCurrency"></param>
        /// <param name="virtualCurrency">虚拟货币名称，如无则为空字符串</param>
        /// <param name="currency">货币类型,如:CNY</param>
        /// <param name="isSuccess"></param>
        /// <param name="currencyAmount">货币数量</param>
        public abstract void OnEventCheckOut(string contentType, string contentName, string contentId, int contentNumber,
            bool isVirtualCurrency, string virtualCurrency, string currency, bool isSuccess, int currencyAmount);

        /// <summary>
        /// 用于游戏方获得被收藏事件数据
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="contentName"></param>
        /// <param name="contentId"></param>
        /// <param name="contentNumber"></param>
        /// <param name="isSuccess"></param>
        public abstract void OnEventAddToFavorite(string contentType, string contentName, string contentId,
            int contentNumber, bool isSuccess);

        /// <summary>
        /// 开启支付通道事件.
        ///埋点时字段"is_game_event"=1,仅当是游戏SDK配置的通道
        /// </summary>
        /// <param name="paymentChannel"></param>
        /// <param name="isSuccess"></param>
        public abstract void OnEventAccessPaymentChannel(string paymentChannel, bool isSuccess);

        /// <summary>
        /// 添加到购物车事件.埋点时字段"is_game_event"=1
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="contentName"></param>
        /// <param name="contentId"></param>
        /// <param name="contentNumber"></param>
        /// <param name="isSuccess"></param>
        public abstract void OnEventAddCart(string contentType, string contentName, string contentId, int contentNumber,
            bool isSuccess);
        
        /// <summary>
        /// 页面浏览/积极性事件是否达到N级别
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="contentName"></param>
        /// <param name="contentId"></param>
        public abstract void OnEventViewContent(string contentType, string contentName, string contentId);

        /// <summary>
        /// LGGameReportService calls this from its own Dispose; both shown implementations leave it
        /// empty.
        /// </summary>
        public abstract void Dispose();
    }
}
