namespace Tiny.Gamelogic
{
    /// <summary>
    /// 装修物品的处理方式：添加(花费 UseCost)、删除(返还 SellCost)
    /// </summary>
    public enum DealType
    {
        DEAL_TYPE_ADD = 1,
        DEAL_TYPE_DELETE = 2,
    }
}
