namespace Tiny.Gamelogic
{
    /// <summary>
    /// 停止谈判弹框类型：谈判未完成(确认停止，AddStopTalk 与 notComplete 同值)，谈判已完成(领取奖励)
    /// </summary>
    public enum StopTalkType
    {
        notComplete,
        complete,
        AddStopTalk = notComplete,
    }
}
