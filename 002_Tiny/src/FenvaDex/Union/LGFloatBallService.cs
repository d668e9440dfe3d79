/*
 * The developer kit's float-ball service, handed out by LGSDKDevKit.FloatBallService.
 */
namespace FenvaDex.Union
{
    public class LGFloatBallService : Singeton<LGFloatBallService>
    {
    }
}
