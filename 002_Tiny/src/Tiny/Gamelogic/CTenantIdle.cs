/*
 * Empty state component that TenantBehaviourSystem adds for the Idle behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantIdle : CState<CTenantIdle>
    {
    }
}
