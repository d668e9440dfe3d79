/*
 * MonoBehaviour with a Show flag, which EcsManager sets to true on creation.
 */
using Tiny.FastCollection;
using UnityEngine;

namespace Tiny.SimpleECS
{
    public class EcsSystemVisual : MonoBehaviour
    {
        public bool Show = false;
    }
}
