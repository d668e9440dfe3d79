/*
 * A tab of the chest screen; the value is the tab button's name.
 */
namespace Tiny.Gamelogic
{
    public enum ChestTabType
    {
        Chest = 1,
        Technology = 2,
    }
}
