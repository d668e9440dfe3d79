/*
 * Empty state component that TenantBehaviourSystem adds for the Sleeping behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantSleeping : CState<CTenantSleeping>
    {
    }
}
