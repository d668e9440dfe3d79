/*
 * Contract for objects that a WorldClock advances, which exposes the clock driving them.
 */
namespace DragonBones
{
    /// <summary>
    /// 可由 WorldClock 推进时间的对象
    /// </summary>
    public interface IAnimatable
    {
        void AdvanceTime(float passedTime);

        WorldClock clock
        {
            get;
            set;
        }
    }
}
