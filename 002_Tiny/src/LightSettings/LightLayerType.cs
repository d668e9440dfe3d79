/*
 * Which of shadow and mask a light layer creates. ShadowAndMask, the zero default, creates both,
 * in the same order as LayerType in this namespace.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Assertions;

namespace LightSettings
{
    public enum LightLayerType
    {
        /// <summary>
        /// Shadow and Mask will be created.
        /// </summary>
        ShadowAndMask,
        /// <summary>
        /// Shadow only will be created.
        /// </summary>
        ShadowOnly,
        /// <summary>
        /// Mask only will be created.
        /// </summary>
        MaskOnly
    }
}
