/*
 * Methods for ordering layers: none, Unity's sorting layer and order, distance or Y distance to
 * lights, Y- or Z-axis ordering, or isometric ordering that compares all lights and objects.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Assertions;

namespace LightSettings
{
    /// <summary>
    /// Determines the layer sorting method to use.
    /// </summary>
    public enum LightLayerSorting
    {
        /// <summary>
        /// Sorting does not be computed.
        /// </summary>
        None,
        /// <summary>
        /// Setting z-order properties. It's the default Unity2D "by layer" ordering system. 
        /// </summary>
        SortingLayerAndOrder,
        /// <summary>
        /// Compute Z axis: The darker or the layer higher compared to the other lights, the lower the Z axis value.
        /// </summary>
        DistanceToLight,
        /// <summary>
        /// Compute Z axis: The darker or the layer higher this object on Y axis compared to the other lights, the lower its Z axis value.
        /// </summary>
        YDistanceToLight,
        /// <summary>
        /// Compute Z axis: the lower the Y axis the higher the Z axis, it means that an object on the top would hide object below.
        /// </summary>
        YAxisLower,
        /// <summary>
        /// Compute Z axis: the higher the Y axis the lower the Z axis, it means that an object on the bottom would hide object above.
        /// </summary>
        YAxisHigher,
        /// <summary>
        /// Values are implicit, from 0 for None to 8 for Isometric, so ZAxisLower is 6. Inserting a
        /// member shifts every later stored value.
        /// </summary>
        ZAxisLower,
        ZAxisHigher,
        /// <summary>
        /// Compute Z axis: the higher the Y axis the lower the Z axis, comparing all lights and objects. Works on isometric perspective, and 2D side view too.
        /// </summary>
        Isometric
    }
}
