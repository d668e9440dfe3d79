namespace Tiny.Gamelogic
{
    /// <summary>
    /// 装修物品栏的限制：TaskListConfig.BuildItemLimit 为 0 不限、-1 全部、其他为指定物品
    /// </summary>
    public enum LimitType
    {
        Def,
        All,
        Apt,
    }
}
