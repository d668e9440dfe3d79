/*
 * Task categories numbered 1 to 6 as in the task configs; the default 0 names none.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// TaskListConfig.TaskType; TaskTypeConfig.TypeId
    /// </summary>
    public enum TaskType
    {
        Renovation = 1,
        Daily = 2,
        Principal = 3,
        Questions = 4,
        Develop = 5,
        Exhibition = 6
    }
}
