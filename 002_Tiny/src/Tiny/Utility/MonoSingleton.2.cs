/*
 * Exposes a static per-type Instance read from a private field that starts as null.
 */
using UnityEngine;

namespace Tiny.Utility
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T _instance = null;
        public static T Instance => _instance;
    }
}
