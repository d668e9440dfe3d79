/*
 * Empty state component that TenantBehaviourSystem adds for the Looking behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantLooking : CState<CTenantLooking>
    {
    }
}
