/*
 * Empty state component that TenantBehaviourSystem adds for the SleepGetup behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantSleepGetup : CState<CTenantSleepGetup>
    {
    }
}
