namespace Tiny.Gamelogic
{
    /// <summary>
    /// ItemConfig.TypeId
    /// </summary>
    public enum BuildItemType
    {
        Coin = 98000
    }
}
