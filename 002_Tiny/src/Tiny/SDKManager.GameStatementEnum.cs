/*
 * Player-state ids reported with PlayerStateEvent for the game-login steps, between 103 (SDK login
 * succeeded) and 106 (entered the main city).
 */
namespace Tiny
{
    public partial class SDKManager
    {
        /// <summary>
        /// 玩家状态
        /// </summary>
        public enum GameStatementEnum
        {
            /// <summary>
            /// 调用游戏登录
            /// </summary>
            GameLogin = 104,
            /// <summary>
            /// 游戏登录成功
            /// </summary>
            ServerLogin = 105,
        }
    }
}
