/*
 * The values run from 0 to 2 in the order listed.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// 进入装修的方式：开发模式、装修模式、正常(房屋任务)模式
    /// </summary>
    public enum InBuildType
    {
        EditorType,
        BuildType,
        House,
    }
}
