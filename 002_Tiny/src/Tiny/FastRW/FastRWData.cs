/*
 * Base of the objects a FastRW hands out and takes back.
 */
namespace Tiny.FastRW
{
    public class FastRWData
    {
    }
}
