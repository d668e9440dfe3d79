/*
 * Modes of the main city, numbered 0 to 2 in the order they are declared.
 */
namespace Tiny
{
    /// <summary>
    /// 主城状态：闲置、装修、看房
    /// </summary>
    public enum MainCityStateEnum
    {
        MainCityIdle,
        Build,
        LookHouse,
    }
}
