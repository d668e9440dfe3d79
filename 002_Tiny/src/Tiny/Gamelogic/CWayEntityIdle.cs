/*
 * Empty state component type with no members beyond its CState base.
 */
namespace Tiny.Gamelogic
{
    public class CWayEntityIdle : CState<CWayEntityIdle>
    {
    }
}
