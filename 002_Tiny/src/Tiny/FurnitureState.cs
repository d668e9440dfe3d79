/*
 * Placement and display states of a piece of furniture, stored through Furniture.SetState.
 */
namespace Tiny
{
    /// <summary>
    /// 家具状态：未放置(可放/不可放)、已放置(选中移动中可放/不可放、未选中)、展示中、刚解锁
    /// </summary>
    public enum FurnitureState
    {
        NoPut_AllowPut,
        NoPut_NoAllow,
        HasPut_Select,
        HasPut_NoAllow,
        HasPut_NoSelect,
        View,
        Unlock,
    }
}
