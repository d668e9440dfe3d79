/*
 * Whether mask computation takes into account visibility above the layer; None, the zero default,
 * changes nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Assertions;

namespace LightSettings
{
    public enum LightLayerSortingIgnore
    {
        /// <summary>
        /// Does nothing special.
        /// </summary>
        None,
        /// <summary>
        /// Completely ignores visibility above these layers for mask computation.
        /// </summary>
        IgnoreAbove
    }
}
