/*
 * Contract binding an armature to a proxy that also dispatches EventObject events, with init,
 * clear, update and dispose hooks.
 */
namespace DragonBones
{
    public interface IArmatureProxy : IEventDispatcher<EventObject>
    {
        void DBInit(Armature armature);

        void DBClear();

        void DBUpdate();

        void Dispose(bool disposeProxy);

        Armature armature
        {
            get;
        }

        Animation animation
        {
            get;
        }
    }
}
