namespace Tiny.Gamelogic
{
    /// <summary>
    /// ActivityConfig.TypeId
    /// </summary>
    public enum ActivityType
    {
        QuestActivity = 1001
    }
}
