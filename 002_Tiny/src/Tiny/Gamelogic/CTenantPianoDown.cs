/*
 * Empty state component that TenantBehaviourSystem adds for the PianoDown behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantPianoDown : CState<CTenantPianoDown>
    {
    }
}
