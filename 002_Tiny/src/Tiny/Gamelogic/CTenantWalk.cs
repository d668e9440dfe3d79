/*
 * Empty CWalk component that ChangeBehaviour adds when walking to a non-SitDownEat target.
 */
namespace Tiny.Gamelogic
{
    public class CTenantWalk : CWalk<CTenantWalk>
    {
    }
}
