/*
 * Empty state component that TenantBehaviourSystem adds for the SitDown behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantSitDown : CState<CTenantSitDown>
    {
    }
}
