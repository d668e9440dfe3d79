/*
 * Collision event states a light can react to: continuous contact, enter, exit, or None.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Assertions;
using UnityEngine.Rendering;

namespace LightSettings
{
    public enum LightEventState
    {
        /// <summary>
        /// The 2D physics engine sends OnCollision2D messages from all colliders in contact if the relevant collision events are enabled.
        /// </summary>
        OnCollision,
        /// <summary>
        /// Sent when a collider starts touching.
        /// </summary>
        OnCollisionEnter,
        /// <summary>
        /// Sent when a collider stops touching.
        /// </summary>
        OnCollisionExit,
        /// <summary>
        /// None is last, with value 3, so default(LightEventState) is OnCollision, not None.
        /// </summary>
        None
    }
}
