namespace Tiny.Gamelogic
{
    /// <summary>
    /// 装修目标类型 (TaskBuildGoalConfig.GoalType)
    /// </summary>
    public enum TaskBuildTargetType
    {
        //种类
        Type = 1,
        //功能
        Function = 2,
        //舒适度
        Fineness = 3,
        //入住
        Live = 4,
        //部件替换
        Replace = 5,
        //涂漆
        ChangePaint = 6,
        //无要求
        EmptyGoal = 7,
    }
}
