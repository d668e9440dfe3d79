/*
 * Armature kinds; None is -1, so default(ArmatureType) is Armature.
 */
namespace DragonBones
{
    /// <summary>
    /// 骨架的类型
    /// </summary>
    public enum ArmatureType
    {
        None = -1,
        Armature = 0,
        MovieClip = 1,
        Stage = 2
    }
}
