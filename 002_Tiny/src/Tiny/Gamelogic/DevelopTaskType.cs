/*
 * Seven develop task target kinds, numbered 1 to 7 in the order listed.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// TaskListConfig.TaskTarget of develop tasks
    /// </summary>
    public enum DevelopTaskType
    {
        UnLockIdService = 1,
        countOfIdBuilding = 2,
        proficientByIdService = 3,
        servedTenant = 4,
        targetLvByIdBuilding = 5,
        typeOfBuilding = 6,
        BuildingOrDecorationOrdinaryLevel = 7
    }
}
