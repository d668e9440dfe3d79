/*
 * Empty state component that TenantBehaviourSystem adds for the Sitting behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantSitting : CState<CTenantSitting>
    {
    }
}
