/*
 * Declared first, Idle has value 0, the default for an unset field.
 */
namespace Tiny.Battle
{
    /// <summary>
    /// 2D租客状态：待机，进场，服务中，离开
    /// </summary>
    public enum TenantState
    {
        Idle,
        Enter,
        Service,
        Leave,
    }
}
