/*
 * Renovation goal kinds keyed by the config's GoalType value; numbering starts at 1, so the
 * default 0 names none.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// 装修目标类型 (TaskBuildGoalConfig.GoalType)，与 TaskBuildTargetType 同值：
    /// 种类、功能、舒适度、入住、部件替换、涂漆、全部涂漆
    /// </summary>
    public enum TaskTargetType
    {
        ChangeFix = 1,
        ChangeFixType = 2,
        ComfortFix = 3,
        BungeeWall = 4,
        ChangePaint = 5,
        ChangePaintType = 6,
        FulllyPaintType = 7
    }
}
