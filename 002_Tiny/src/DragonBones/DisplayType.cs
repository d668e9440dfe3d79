/*
 * Display object kinds; None is -1, so default(DisplayType) is Image.
 */
namespace DragonBones
{
    /// <summary>
    /// 显示对象的类型
    /// </summary>
    public enum DisplayType
    {
        None = -1,
        Image = 0,
        Armature = 1,
        Mesh = 2,
        BoundingBox = 3,
        Path = 4
    }
}
