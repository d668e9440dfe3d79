namespace Tiny.Gamelogic
{
    /// <summary>
    /// BuildingBaseConfig.Type (开发任务 typeOfBuilding 的 TaskObject)
    /// </summary>
    public enum BuildingType
    {
        Business = 1,
        Sport = 2,
        Shop = 3
    }
}
