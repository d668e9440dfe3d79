/*
 * Empty state component that TenantBehaviourSystem adds for the PianoUp behaviour type.
 */
namespace Tiny.Gamelogic
{
    public class CTenantPianoUp : CState<CTenantPianoUp>
    {
    }
}
