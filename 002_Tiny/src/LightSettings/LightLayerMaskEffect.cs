/*
 * How a layer is lit relative to the layers around it: always lit, lit but able to show shadows
 * above it, or never lit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Assertions;

namespace LightSettings
{
    /// <summary>
    /// AlwaysLit is the zero default, matching the default behavior of non-fixed layers.
    /// </summary>
    public enum LightLayerMaskEffect
    {
        /// <summary>
        /// All non-fixed layers behave this way by default: layers always look brighter than these (Isometric and Custom Sorting) layers above them.
        /// </summary>
        AlwaysLit,
        /// <summary>
        /// Looks brighter than below layers but is able to display shadows above it, more natural solution. Only available for non-Isometric.
        /// </summary>
        AboveLit,
        /// <summary>
        /// Layers always looks darker than + above layers.
        /// </summary>
        NeverLit,
    }
}
