/*
 * MonoBehaviour singleton that shares its store with Tiny.Utility.MonoSingleton<T> and makes its
 * object on first use: when no live instance is stored, Instance creates a GameObject named after T
 * that survives scene loads, adds T to it and stores the component, whether or not T's own Awake
 * stored it.
 */
using UnityEngine;

namespace MonoEngine
{
    public class MonoSingleton<T> : Tiny.Utility.MonoSingleton<T> where T : Tiny.Utility.MonoSingleton<T>
    {
        public static new T Instance
        {
            get
            {
                if (Tiny.Utility.MonoSingleton<T>.Instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    T component = go.AddComponent<T>();
                    if (Tiny.Utility.MonoSingleton<T>.Instance == null)
                    {
                        Tiny.Utility.MonoSingleton<T>.Instance = component;
                    }
                }

                return Tiny.Utility.MonoSingleton<T>.Instance;
            }
        }
    }
}
