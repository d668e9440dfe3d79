namespace Tiny.Gamelogic
{
    /// <summary>
    /// TaskListConfig.TaskTarget of daily tasks
    /// </summary>
    public enum DailyTaskType
    {
        Rent = 1,
        TreasureBox = 2,
        HomeExpo = 3,
        Chat = 4
    }
}
