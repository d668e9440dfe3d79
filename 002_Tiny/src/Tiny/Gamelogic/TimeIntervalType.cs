namespace Tiny.Gamelogic
{
    /// <summary>
    /// 玩法时间段，值即 AIConfig.TimeInterval(任务租客的时间段由 TaskListConfig.NPCId 给出)
    /// </summary>
    public enum TimeIntervalType
    {
        LookHouse = 1,
    }
}
