/*
 * Kinds of anti-addiction limit, with None as the zero default.
 */
namespace FenvaDex.Union
{
    public enum LGAntiAddictionLimitType
    {
        None,
        //青少年在线时长限制
        TeenagerOnlineTimeLimit,
        //青少年限制游戏时间
        TeenagerInLimitDuration,
        GuestRecreate,
        //游客体验时间到达
        GuestExperienceTimeLimit,
        //支付前提醒
        PreReminder
    }
}
