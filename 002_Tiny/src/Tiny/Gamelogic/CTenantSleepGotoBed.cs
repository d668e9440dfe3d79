/*
 * Empty state component that TenantBehaviourSystem adds for the SleepGotoBed behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantSleepGotoBed : CState<CTenantSleepGotoBed>
    {
    }
}
