namespace Tiny.Gamelogic
{
    /// <summary>
    /// 建筑类型 (BuildingBaseConfig.Type)：入口为“我家”展馆的建筑
    /// </summary>
    public enum EBuildingType
    {
        ENTRANCE = 3,
    }
}
