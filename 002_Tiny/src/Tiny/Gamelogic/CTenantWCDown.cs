/*
 * Empty state component that TenantBehaviourSystem adds for the WCDown behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantWCDown : CState<CTenantWCDown>
    {
    }
}
