/*
 * Layer sorting modes. None, the zero default, skips sorting, and the other modes derive a Z or Y
 * value from an object's position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Assertions;
using UnityEngine.Rendering;

namespace LightSettings
{
    /// <summary>
    /// ZAxisLower and ZAxisHigher order in opposite directions, as do YAxisLower and YAxisHigher.
    /// </summary>
    public enum LayerSorting
    {
        /// <summary>
        /// Sorting does not be computed.
        /// </summary>
        None,
        /// <summary>
        /// Compute Z axis: the lower the Y axis the higher the Z axis
        /// </summary>
        ZAxisLower,
        /// <summary>
        /// Compute Z axis: the higher the Y axis the lower the Z axis
        /// </summary>
        ZAxisHigher,
        /// <summary>
        /// Compute Y axis: the lower the object the higher the Y axis
        /// </summary>
        YAxisLower,
        /// <summary>
        /// Compute Y axis: the higher the object the lower the Y axis
        /// </summary>
        YAxisHigher
    }
}
