/*
 * Empty state component that TenantBehaviourSystem adds for the RunStop behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantRunStop : CState<CTenantRunStop>
    {
    }
}
