/*
 * Pavilion states, numbered 1 to 5 in the order listed.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// PavilionData.state
    /// </summary>
    public enum PavilionState
    {
        LOCK = 1,
        UNLOCK = 2,
        ENTER = 3,
        REWARD = 4,
        FINISH = 5
    }
}
