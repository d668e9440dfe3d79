/*
 * Single parameterless callback; it carries no reward amount or other data.
 */
namespace FenvaDex.Union
{
    public interface ILGAdVolumeRewardCallBack
    {
        void OnReward();
    }
}
