namespace Tiny.Gamelogic
{
    /// <summary>
    /// TaskListConfig.TaskTarget of exhibition tasks
    /// </summary>
    public enum ExhibitionTaskType
    {
        unLocakIdStore = 1
    }
}
