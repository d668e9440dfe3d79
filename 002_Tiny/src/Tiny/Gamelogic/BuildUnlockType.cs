namespace Tiny.Gamelogic
{
    /// <summary>
    /// BuildingUpgradeDecConfig.Type of the rows BuildingUpgradeConfig.UnlockSign names
    /// </summary>
    public enum BuildUnlockType
    {
        占卜师 = 101,
        理发师 = 102,
        图片展览 = 103
    }
}
