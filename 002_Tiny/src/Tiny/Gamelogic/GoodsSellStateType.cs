namespace Tiny.Gamelogic
{
    /// <summary>
    /// 家博会摊位格子状态 (GoodsGrid.state, S2CBuyGoods.state): 0 在售, 1 已售出
    /// </summary>
    public enum GoodsSellStateType
    {
        Sell = 0,
        Selled = 1
    }
}
