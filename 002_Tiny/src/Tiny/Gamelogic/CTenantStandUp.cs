/*
 * Empty state component that TenantBehaviourSystem adds for the StandUp behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantStandUp : CState<CTenantStandUp>
    {
    }
}
