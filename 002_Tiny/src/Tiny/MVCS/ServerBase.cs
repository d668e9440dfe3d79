/*
 * Empty class with no members, usable as a shared base type.
 */
using UnityEngine;
namespace Tiny.MVCS
{
    public class ServerBase
    {
    }
}
