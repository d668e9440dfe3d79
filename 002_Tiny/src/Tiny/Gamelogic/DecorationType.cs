namespace Tiny.Gamelogic
{
    /// <summary>
    /// 公寓装修需求的种类, 值为 BuildingDecorationConfig.RequireId (即 RentRequireConfig 的需求Id)
    /// </summary>
    public enum DecorationType
    {
        New = 200101,
        Exchange = 200102
    }
}
