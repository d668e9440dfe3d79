/*
 * A tenant component with no fields of its own.
 */
namespace Tiny.Gamelogic
{
    using Tiny.SimpleECS;

    public class CTenantRent : ComponentData<CTenantRent>
    {
    }
}
