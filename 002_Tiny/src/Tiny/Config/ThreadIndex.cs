/*
 * Enum of five values: None, then First through Fourth.
 */
namespace Tiny.Config
{
    public enum ThreadIndex
    {
        None,
        First,
        Second,
        Third,
        Fourth
    }
}
