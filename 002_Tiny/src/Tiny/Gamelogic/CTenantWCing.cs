/*
 * Empty state component that TenantBehaviourSystem adds for the WCing behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantWCing : CState<CTenantWCing>
    {
    }
}
