/*
 * Extension methods on engine objects used across the UI code: a component's RectTransform,
 * showing or hiding a transform by its scale, and instantiating a prefab as a child.
 */
using Tiny;
using UnityEngine;

public static class UnityExtensions
{
    public static RectTransform rectTransform(this Component component)
    {
        return component.transform as RectTransform;
    }

    /// <summary>
    /// Shows (scale one) or hides (scale zero) the transform, as UIUtil.SetScale does.
    /// </summary>
    public static void SetScale(this Transform transform, bool display)
    {
        UIUtil.SetScale(transform, display);
    }

    /// <summary>
    /// Instantiates the prefab under the parent with a reset local transform, as Tools.AddChild does.
    /// </summary>
    public static GameObject AddChild(this GameObject parent, GameObject prefab)
    {
        return Tools.AddChild(parent, prefab);
    }
}
