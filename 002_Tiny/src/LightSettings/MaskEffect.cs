/*
 * Visibility result a mask yields: lit, unlit or isometric, with Lit as the zero default.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Assertions;

namespace LightSettings
{
    public enum MaskEffect
    {
        /// <summary>
        /// Visiblity result will be Lit
        /// </summary>
        Lit,
        /// <summary>
        /// Visiblity result will be Unlit
        /// </summary>
        Unlit,
        /// <summary>
        /// Visiblity result will be Isometric
        /// </summary>
        Isometric,
    }
}
