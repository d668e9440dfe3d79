/*
 * Layer modes that choose whether shadows, a mask, or both are created; ShadowsAndMask is the zero
 * default.
 */
using UnityEngine;

namespace LightSettings
{
    public enum LayerType
    {
        /// <summary>
        /// Create shadow and mask
        /// </summary>
        ShadowsAndMask,
        /// <summary>
        /// Create shadow
        /// </summary>
        ShadowsOnly,
        /// <summary>
        /// Create mask
        /// </summary>
        MaskOnly
    }
}
