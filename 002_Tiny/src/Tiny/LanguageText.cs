/*
 * UI words used in code: plain strings, and ids of TipsConfigData rows whose Dec holds the text.
 */
namespace Tiny
{
    public static class LanguageText
    {
        #region 资源更新

        public const string UpdateDataTitle = "提示";
        public const string UpdateDataContent = "当前为移动网络，是否下载更新资源？";
        public const string UpdateDataConfirm = "下载";
        public const string UpdateDataCancel = "取消";

        #endregion

        #region 装修

        public const string Free = "免费";
        public const string ClearToGet = "清理获得";
        public const string HomeExpo = "家居展";

        /// <summary>TipsConfigData id: 等级{0}解锁（卡牌）</summary>
        public const int LvUnlockInCard = 1300001;
        /// <summary>TipsConfigData id: 等级解锁后获得</summary>
        public const int LvUnlockToGet = 1300002;
        /// <summary>TipsConfigData id: 清理房屋获得</summary>
        public const int ClearToGetFloat = 1300003;
        /// <summary>TipsConfigData id: 家居展获得</summary>
        public const int HomeExpoToGet = 1300004;
        /// <summary>TipsConfigData id: 房屋解锁（卡牌）</summary>
        public const int HouseUnlcokInCard = 1300005;
        /// <summary>TipsConfigData id: 解锁房屋后获得</summary>
        public const int UnlockHouseToGet = 1300006;
        /// <summary>TipsConfigData id: 金币不足</summary>
        public const int InsufficientGold = 1300007;
        /// <summary>TipsConfigData id: 已达使用上限</summary>
        public const int UseLimit = 1300008;
        /// <summary>TipsConfigData id: 需要靠墙摆放</summary>
        public const int NeedWall = 1300009;
        /// <summary>TipsConfigData id: 此处不能摆放</summary>
        public const int CantPut = 1300010;

        #endregion
    }
}
