namespace Tiny.Gamelogic
{
    /// <summary>
    /// BuildingBaseConfig.Type: 1 商业建筑, 2 公寓, 3 展馆(自家展厅)
    /// </summary>
    public enum BuildType
    {
        Business = 1,
        Apart = 2,
        House = 3,
        Gallery = House
    }
}
