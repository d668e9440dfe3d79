namespace Tiny.Gamelogic
{
    /// <summary>
    /// AdConfig.TypeId
    /// </summary>
    public enum AdType
    {
        QuestAD = 8001
    }
}
