// Stand-in for DragonBones runtime types that the project's copied DragonBones interfaces name
// (IArmatureProxy, IAnimatable, CombineMeshInfo); nothing calls a member of them.
namespace DragonBones
{
    public class Armature
    {
    }

    public class EventObject
    {
    }

    public class WorldClock
    {
    }

    public class UnitySlot
    {
    }
}
