/*
 * Empty tenant state component added for Bathtuping; TenantBathtuingSystem drives it.
 */
namespace Tiny.Gamelogic
{
    public class CTenantBathtubing : CState<CTenantBathtubing>
    {
    }
}
