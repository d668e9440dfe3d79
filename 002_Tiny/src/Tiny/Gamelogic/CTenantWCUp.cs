/*
 * Empty state component that TenantBehaviourSystem adds for the WCUp behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantWCUp : CState<CTenantWCUp>
    {
    }
}
