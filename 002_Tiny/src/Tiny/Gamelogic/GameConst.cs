/*
 * Collects shared integer and string constants for item currency types, ad identifiers, ad-related
 * string prefixes and player state codes. GameData.CheckMoney compares against the gold, diamond
 * and home-expo currency IDs. HomeExpoDataManager uses the home-expo ad IDs when it builds its
 * requests.
 */
namespace Tiny.Gamelogic
{
    public class GameConst
    {
        // 货币类型ID
        public const int ITEM_TYPE_ID_EXP = 97000;//经验
        public const int ITEM_TYPE_ID_GOLD = 98000;//金币
        public const int ITEM_TYPE_ID_DIAMOND = 99000;//宝石
        public const int ITEM_TYPE_ID_HOMEEXPO = 96000;//家博会金币

        //广告ID标识
        public const int AD_MAIN_GET_RESOURCE = 2001;// 首页获取资源广告
        public const int AD_MAIN_TIME_LIMIT_GET_RESOURCE = 2011;//整点弹出广告
        public const int AD_MAIN_TIME_LIMIT_GET_CHEST_GOLD = 2021;//整点宝箱-金币广告
        public const int AD_MAIN_TIME_LIMIT_GET_CHEST_TECHNOLOGY = 2022;//整点宝箱-技术值广告
        public const int AD_OFFLINE_EARNINGS = 7001;//离线收益
        public const int AD_MASK_REWARD = 8001;//扩建建筑奖励
        public const int AD_GET_CHEST = 3001;//获取宝箱
        public const int AD_UNLOCK_MORE_CHEST = 4001;//解锁更多宝箱
        public const int AD_SPEED_UP_CHEST = 5001;//加速宝箱
        public const int AD_HOME_EXPO_ADD_RESOURCE = 2002;//家博会资源被抢增加500
        public const int AD_HOME_EXPO_ADD_MERCHANT = 11101;//家博会增加摊位
        public const int AD_HOME_EXPO_ADD_BARGAIN_COUNT = 11201;//家博会看广告重置砍价次数
        public const int AD_HOME_EXPO_RESOURCE_RECYCLE_DOUBLE = 11301;//家博会物品出售广告翻倍
        public const int AD_CHAT_RESET=11001;//重置洽谈次数

        /// <summary>
        /// These three strings end in an underscore, so they act as prefixes for something appended
        /// after them rather than as complete values.
        /// </summary>
        public const string AD_ADD_RENT_TIME = "AD_ADD_RENT_TIME_";
        public const string AD_VALID_TIME = "AD_VALID_TIME_";
        public const string AD_CD_TIME = "AD_CD_TIME_";
        public const int AD_RECOVER_VITALITY = 1001;//活力值恢复
        public const int AD_RENT_AND_MIN_MONEY = 11401;//租金广告（加时又减钱）
        public const int AD_CARD_HANGUP_MONEY = 11601;//名片挂机额外收益
        public const int AD_PAVILION_HANGUP_MONEY = 11501;//展馆挂机额外收益
        public const int AD_TRADE_SPEED_UP = 17001;//双购倒计时加速看广告
        //-------------->! 玩家状态
        public const int PlayerState_101 = 101;//待机状态
        public const int PlayerState_102 = 102;//清理中
        public const int PlayerState_103 = 103;//携带垃圾
        public const int PlayerState_104 = 104;//购物中
        public const int PlayerState_105 = 105;//携带食物中
        public const int PlayerState_106 = 106;//携带机器零件
    }
}
