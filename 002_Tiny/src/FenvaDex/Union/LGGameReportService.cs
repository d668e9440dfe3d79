/*
 * Gives game code one singleton entry point for game events over a single LGAbsGameReport bridge.
 * The constructor always binds the Android bridge. Each public method passes its arguments through
 * in the same order, guarded only by a null check whose else branch throws
 * NotImplementedException. Event calls are synchronous: when one returns, the Android bridge has
 * already made its JNI call on the calling thread, and any Java exception comes back through here.
 */
using System;

namespace FenvaDex.Union
{
    /// <summary>
    /// Also reachable as LGSDKCore.GameReportService; both resolve to
    /// Singeton&lt;LGGameReportService&gt;.Instance.
    /// </summary>
    public class LGGameReportService : Singeton<LGGameReportService>
    {
        /// <summary>
        /// The only field, never reassigned in this class, so all events go to the same bridge.
        /// </summary>
        private LGAbsGameReport _lgAbsGameReport;

        public LGGameReportService()
        {
            // Bound without a platform check, so every event below reaches the Android JNI helper.
            _lgAbsGameReport = new LGAndroidGameReport();
        }

        /// <summary>
        /// 注册游戏事件.
        ///埋点时字段"is_game_event"=1
        /// </summary>
        /// <param name="method">方式,如手机号、邮箱等</param>
        /// <param name="isSuccess"></param>
        public void OnEventRegister(string method, bool isSuccess)
        {
            // isSuccess is forwarded as a Java boolean, so a failed registration is reported
            // through this same call.
            if (_lgAbsGameReport != null)
            {
                _lgAbsGameReport.OnEventRegister(method, isSuccess);
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        
        /// <summary>
        /// 游戏登录事件.埋点时字段"is_game_event"=1
        /// </summary>
        /// <param name="method">登陆方式</param>
        /// <param name="isSuccess"></param>
        public void OnEventLogin(string method, bool isSuccess)
        {
            // Same shape as OnEventRegister: a method string and a success flag, forwarded
            // unchanged.
            if (_lgAbsGameReport != null)
            {
                _lgAbsGameReport.OnEventLogin(method, isSuccess);
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        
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
        public void OnEventPurchase(string contentType, string contentName, string contentId,
            int contentNumber, string paymentChannel, string currency, bool isSuccess, int currencyAmount)
        {
            if (_lgAbsGameReport != null)
            {

                // Arguments are forwarded by position, and the bridge relays them to Java in this
                // order. contentNumber and currencyAmount are both int, so the compiler would not
                // catch a swap here.
                _lgAbsGameReport.OnEventPurchase(
                    contentType,
                    contentName,
                    contentId,
                    contentNumber,
                    paymentChannel,
                    currency,
                    isSuccess,
                    currencyAmount);
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        
        /// <summary>
        /// 账号验证(接入账号的关键节点)是否接入账号系统.埋点时字段"is_game_event"=1
        /// </summary>
        /// <param name="accountType">帐号类型,如手机、微博等</param>
        /// <param name="isSuccess"></param>
        public void OnEventAccessAccount(string accountType, bool isSuccess)
        {
            if (_lgAbsGameReport != null)
            {
                // accountType reaches Java exactly as given, null and empty strings included.
                _lgAbsGameReport.OnEventAccessAccount(accountType, isSuccess);
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        
        /// <summary>
        /// 任务完成情况.埋点时字段"is_game_event"=1
        /// </summary>
        /// <param name="questId">固定内容 应用接入的app_id</param>
        /// <param name="questType"></param>
        /// <param name="questName">任务名称，例如"过5次"、"塔防7层"、"拿1个源晶"等， 游戏内自提供.</param>
        /// <param name="questNo">任务编号，标识任务的唯一性</param>
        /// <param name="isSuccess"></param>
        /// <param name="description">description</param>
        public void OnEventQuest(string questId, string questType, string questName, int questNo, bool isSuccess,
            string description)
        {
            if (_lgAbsGameReport != null)
            {
                // questNo stays an int all the way to Java, so quest numbers are limited to the
                // signed 32-bit range, up to 2147483647.
                _lgAbsGameReport.OnEventQuest(
                    questId,
                    questType, questName, questNo, isSuccess, description);
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        /// <summary>
        /// 角色升级行为(达到特定阶段的标志).埋点时字段"is_game_event"=1
        /// </summary>
        /// <param name="level"></param>
        public void OnEventUpdateLevel(int level)
        {
            if (_lgAbsGameReport != null)
            {
                // No range check here, so zero or negative levels go through unchanged. This
                // differs from SetUserLevel on the app-log service, which takes a string.
                _lgAbsGameReport.OnEventUpdateLevel(level);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 建立/公布角色
        /// </summary>
        /// <param name="gameRoleId">建立或公布角色时,游戏方提供的GameRoleId</param>
        public void OnEventCreateGameRole(string gameRoleId)
        {
            if (_lgAbsGameReport != null)
            {
                // A null or empty role ID is forwarded as is.
                _lgAbsGameReport.OnEventCreateGameRole(gameRoleId);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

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
        public void OnEventCheckOut(string contentType, string contentName, string contentId, int contentNumber,
            bool isVirtualCurrency, string virtualCurrency, string currency, bool isSuccess, int currencyAmount)
        {
            if (_lgAbsGameReport != null)
            {
                // Nine arguments in the bridge's order: content fields, the virtual-currency flag
                // and name, then currency, the success flag and the amount. isVirtualCurrency and
                // isSuccess are both bool, so a swap would compile and send the wrong flags.
                _lgAbsGameReport.OnEventCheckOut(contentType,
                    contentName,
                    contentId,
                    contentNumber,
                    isVirtualCurrency,
                    virtualCurrency,
                    currency,
                    isSuccess,
                    currencyAmount);
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        /// <summary>
        /// 用于游戏方获得被收藏事件数据
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="contentName"></param>
        /// <param name="contentId"></param>
        /// <param name="contentNumber"></param>
        /// <param name="isSuccess"></param>
        public void OnEventAddToFavorite(string contentType, string contentName, string contentId,
            int contentNumber, bool isSuccess)
        {
            if (_lgAbsGameReport != null)
            {
                // Same content fields as OnEventAddCart, forwarded in the same order with the
                // success flag last.
                _lgAbsGameReport.OnEventAddToFavorite(
                    contentType,
                    contentName,
                    contentId,
                    contentNumber,
                    isSuccess);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 开启支付通道事件.
        ///埋点时字段"is_game_event"=1,仅当是游戏SDK配置的通道
        /// </summary>
        /// <param name="paymentChannel"></param>
        /// <param name="isSuccess"></param>
        public void OnEventAccessPaymentChannel(string paymentChannel, bool isSuccess)
        {
            if (_lgAbsGameReport != null)
            {
                // The channel string reaches Java unchanged, followed by the success flag.
                _lgAbsGameReport.OnEventAccessPaymentChannel(paymentChannel, isSuccess);
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        
        /// <summary>
        /// 添加到购物车事件.埋点时字段"is_game_event"=1
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="contentName"></param>
        /// <param name="contentId"></param>
        /// <param name="contentNumber"></param>
        /// <param name="isSuccess"></param>
        public void OnEventAddCart(string contentType, string contentName, string contentId, int contentNumber,
            bool isSuccess)
        {
            if (_lgAbsGameReport != null)
            {
                // contentNumber is an int count and reaches Java as an int, so quantities beyond
                // the signed 32-bit range cannot be expressed.
                _lgAbsGameReport.OnEventAddCart(
                    contentType,
                    contentName,
                    contentId,
                    contentNumber,
                    isSuccess);
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        
        /// <summary>
        /// 页面浏览
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="contentName"></param>
        /// <param name="contentId"></param>
        public void OnEventViewContent(string contentType, string contentName, string contentId)
        {
            if (_lgAbsGameReport != null)
            {
                // The only event here without a success flag or count: just the three content
                // strings.
                _lgAbsGameReport.OnEventViewContent(contentType,
                    contentName,
                    contentId);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void Dispose()
        {
            if (_lgAbsGameReport != null)
            {
                // Forwards to the bridge, whose Dispose is empty on Android. The bridge reference
                // is kept, so events after Dispose are still sent.
                _lgAbsGameReport.Dispose();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
