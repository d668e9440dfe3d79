/*
 * A UI context as UIManager and its views see it: its object, and the view models shared through
 * UIManager.modelDic.
 */
using UnityEngine;

namespace Tiny.UIFrame
{
    public interface IContext
    {
        GameObject gameObject { get; }

        Transform transform { get; }

        T GetModel<T>() where T : ViewModelBase;
    }
}
