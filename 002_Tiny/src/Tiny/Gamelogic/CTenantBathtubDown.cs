/*
 * Empty tenant state component that TenantBehaviourSystem adds for BathtupDown behaviour.
 */
namespace Tiny.Gamelogic
{
    public class CTenantBathtubDown : CState<CTenantBathtubDown>
    {
    }
}
