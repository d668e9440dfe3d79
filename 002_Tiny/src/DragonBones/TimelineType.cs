/**
 * @language zh_CN
 * 动画数据类型。
 * @version DragonBones 3.0
 */

namespace DragonBones
{
    /// <summary>
    /// Values are grouped by tens: 0 and 1 are general, 10s are bone, 20s are slot, 30 is
    /// constraint, and 40s are animation timelines.
    /// </summary>
    public enum TimelineType
    {
        Action = 0,
        ZOrder = 1,
        BoneAll = 10,
        BoneTranslate = 11,
        BoneRotate = 12,
        BoneScale = 13,
        SlotDisplay = 20,
        SlotColor = 21,
        SlotDeform = 22,
        IKConstraint = 30,
        AnimationTime = 40,
        AnimationWeight = 41
    }
}
