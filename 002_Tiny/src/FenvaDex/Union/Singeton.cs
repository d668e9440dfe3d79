/*
 * Lazy singleton base of the SDK services. It adds nothing to Tiny.Utility.Singleton<T>, so a
 * service read through Singeton<T>.Instance is the same object as through either other name.
 */
namespace FenvaDex.Union
{
    public abstract class Singeton<T> : Tiny.Utility.Singleton<T> where T : class, new()
    {
    }
}
