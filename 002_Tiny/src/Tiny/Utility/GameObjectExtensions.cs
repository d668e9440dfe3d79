/*
 * Extension methods on GameObject.
 */
using UnityEngine;

namespace Tiny.Utility
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Destroys the object after delay seconds (at the end of this frame for 0).
        /// </summary>
        public static void DestroySelf(this GameObject go, float delay = 0f)
        {
            Object.Destroy(go, delay);
        }
    }
}
