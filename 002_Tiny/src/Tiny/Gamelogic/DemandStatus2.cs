/*
 * The values match DemandState's 0 and 1, and 2 is added for completion.
 */
namespace Tiny.Gamelogic
{
    /// <summary>
    /// 租客需求状态(DemandDetail.state)：等待，进行中，已完成
    /// </summary>
    public enum DemandStatus2
    {
        Waiting = 0,
        Running = 1,
        Completed = 2,
    }
}
