namespace Tiny.Gamelogic
{
    /// <summary>
    /// Business/Sport/Shop: BuildingBaseConfig.Type (开发任务 typeOfBuilding 的 TaskObject);
    /// Building/House: which kind of building the hot-fix service screen shows.
    /// </summary>
    public enum BuildingType
    {
        None = 0,
        Business = 1,
        Sport = 2,
        Shop = 3,
        Building,
        House
    }
}
