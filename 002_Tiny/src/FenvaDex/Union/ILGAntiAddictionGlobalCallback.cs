/*
 * Single-method callback raised with an LGAntiAddictionGlobalResult, whose ExitApp and CanPlayTime
 * tell the game how to react. The listed codes also exist as static fields on that result class.
 */
namespace FenvaDex.Union
{
    public interface ILGAntiAddictionGlobalCallback
    {
        /// <summary>
        /// 触发未成年人防沉迷的回调
        /// code: 接口返回的code, 建议根据result.getExitApp() 判断是否退出应用程序
        //     可选值-5001 触发当前时长阈值弹框
        //     -5002 触发22点到次日8点弹框
        //     -5003 游客模式创建失败
        //     -5004 游客模式青少年时间限制
        //     -5005 未成年人防沉迷阈值前置重复弹窗
        /// </summary>
        /// <param name="result"></param>
        void onTriggerAntiAddiction(LGAntiAddictionGlobalResult result);
    }

}
