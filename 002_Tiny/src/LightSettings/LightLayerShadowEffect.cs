/*
 * Ways a layer clips or softens the shadows falling on it, from no effect through projected
 * clipping to soft variants driven by thin rims or vertex alpha.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Assertions;

namespace LightSettings
{
    /// <summary>
    /// Determines the layer clipping method to use.
    /// </summary>
    public enum LightLayerShadowEffect
    {
        /// <summary>
        /// Does nothing special.
        /// </summary>
        Default,
        /// <summary>
        /// "Clips" and cuts off the shadow inside of this sprite.
        /// </summary>
        Projected,
        /// <summary>
        /// Similar to Projected, but with thin rims, allowing better use of the OverlayOverlapAlpha effect.
        /// </summary>
        SoftObjects,
        /// <summary>
        /// Same as SoftObjects, but using vertex alpha of sprite for strength of effect.
        ///</summary>
        SoftVertex,
        
        /// <summary>
        /// SpriteProjection is value 4; adding members after it keeps earlier stored values
        /// unchanged.
        /// </summary>
        SpriteProjection

    }
}
