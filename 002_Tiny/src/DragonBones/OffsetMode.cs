/*
 * Bone offset modes: none, additive or override, fixed at values 0 to 2.
 */
namespace DragonBones
{
    /// <summary>
    /// 骨骼的变形模式
    /// 骨骼可以以不同的方式变形
    /// </summary>
    public enum OffsetMode
    {
        None = 0,
        Additive = 1,
        Override = 2
    }
}
