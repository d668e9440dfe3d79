/*
 * Fade-out modes with explicit values 0 to 5, so reordering members keeps their numbers.
 */
namespace DragonBones
{
    /// <summary>
    /// 变更动画时覆盖其他动画淡出模式
    /// </summary>
    public enum AnimationFadeOutMode
    {
        None = 0,
        SameLayer = 1,
        SameGroup = 2,
        SameLayerAndGroup = 3,
        All = 4,
        Single = 5
    }
}
