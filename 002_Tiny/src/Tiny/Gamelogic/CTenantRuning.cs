/*
 * Empty state component that TenantBehaviourSystem adds for the Runing behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantRuning : CState<CTenantRuning>
    {
    }
}
