/*
 * What InjectorFactory fills: a view or panel object whose obj is its root node and whose
 * OnInjectComplete receives the root (or the view) followed by every member filled under it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tiny.UIFrame
{
    public interface InjectInterface
    {
        GameObject obj { get; set; }

        void OnInjectComplete(List<object> components);
    }
}
