/*
 * Home expo level kinds: 1 for normal, 2 for rare.
 */
namespace Tiny.Gamelogic
{
    public enum HomeExpoLevelType
    {
        Normal = 1,
        Rare = 2
    }
}
