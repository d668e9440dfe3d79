/*
 * A component's life in its system: Waiting once added, Start on the system's next pass, Update
 * every pass after, End once removed (then dropped).
 */
namespace Tiny.SimpleECS
{
    public enum ComponentLifeStateType
    {
        None,
        Waiting,
        Start,
        Update,
        End,
    }
}
