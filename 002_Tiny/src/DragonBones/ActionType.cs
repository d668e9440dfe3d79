/*
 * DragonBones action kinds with explicit values, which leave 1 to 9 unassigned.
 */
namespace DragonBones
{
    public enum ActionType
    {
        Play = 0,
        Frame = 10,
        Sound = 11
    }
}
