namespace Tiny.Gamelogic
{
    public class SceneName
    {
        /// <summary>
        /// 大厅
        /// </summary>
        public const string MainCity_Test = "MainCity_Test";

        /// <summary>
        /// 基础场景
        /// </summary>
        public const string SplashScene = "SplashScene";

        /// <summary>
        /// 登录场景
        /// </summary>
        public const string LoginScene = "LoginScene";

        /// <summary>
        /// 战斗场景
        /// </summary>
        public const string BattleScene = "BattleScene";

    }
}
