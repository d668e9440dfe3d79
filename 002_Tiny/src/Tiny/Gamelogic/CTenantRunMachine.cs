/*
 * Empty state component that TenantBehaviourSystem adds for the RunMachine behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantRunMachine : CState<CTenantRunMachine>
    {
    }
}
