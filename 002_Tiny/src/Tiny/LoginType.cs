/*
 * How the player logs in: InnerDebug types an account and skips the publisher SDK; LOGIN goes
 * through the SDK.
 */
namespace Tiny
{
    public enum LoginType
    {
        InnerDebug,
        LOGIN,
    }
}
