/*
 * Two main task targets: 1 for house count, 2 for furniture.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// TaskListConfig.MainTaskTarget
    /// </summary>
    public enum MainTaskTargetType
    {
        HouseCount = 1,
        Furniture = 2
    }
}
