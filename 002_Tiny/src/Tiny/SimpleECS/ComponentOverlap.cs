/*
 * What adding a component an entity already has does: None keeps the existing one, Repeat adds
 * another, Overrid re-initialises the existing one, Accumulation adds onto it.
 */
namespace Tiny.SimpleECS
{
    public enum ComponentOverlap
    {
        None,
        Repeat,
        Overrid,
        Accumulation,
    }
}
