/*
 * Which screen the player-info bar is shown over.
 */
namespace Tiny.Gamelogic
{
    public enum PlayerInfoType
    {
        Default,
        HomeExpo,
        Message,
        MyHome,
    }
}
