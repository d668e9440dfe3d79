/*
 * The values run from 0 to 4 in the order listed.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// 装修界面的选中界面：无、选中已放置物品、摆放、粉刷、嵌入
    /// </summary>
    public enum SltUIType
    {
        None,
        Slt,
        Editor,
        Paint,
        Embed,
    }
}
