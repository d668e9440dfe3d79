/*
 * Scene identifiers grouped by home-page and in-game screens. Members take implicit values 0 to 11
 * in declaration order, so inserting one shifts every later value.
 */
namespace FenvaDex.Union
{
    public enum LGRitScenesType
    {
        //页面传值
        CUSTOMIZE_SCENES,
        //首页-打开宝箱领取奖励
        HOME_OPEN_BONUS,
        //首页-订阅会员奖励
        HOME_SVIP_BONUS,
        //首页-领取道具
        HOME_GET_PROPS,
        //首页-试用道具
        HOME_TRY_PROPS,
        //首页-赢取金币
        HOME_GET_BONUS,
        //首页-领取礼包
        HOME_GIFT_BONUS,
        //开始游戏-开始游戏
        GAME_START_BONUS,
        //开始游戏-跳过等待
        GAME_REDUCE_WAITING,
        //开始游戏-视频复活
        GAME_MORE_KLLKRTUNITIES,
        //游戏结束-领取奖励
        GAME_FINISH_REWARDS,
        //游戏中-领取礼包
        GAME_GIFT_BONUS
    }
}
