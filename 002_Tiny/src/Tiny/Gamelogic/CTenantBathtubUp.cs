/*
 * Empty tenant state component added for BathtupUp; TenantBathtubUpSystem drives it.
 */
namespace Tiny.Gamelogic
{
    public class CTenantBathtubUp : CState<CTenantBathtubUp>
    {
    }
}
