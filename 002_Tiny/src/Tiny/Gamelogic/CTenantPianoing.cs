/*
 * Empty state component that TenantBehaviourSystem adds for the Pianoing behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantPianoing : CState<CTenantPianoing>
    {
    }
}
