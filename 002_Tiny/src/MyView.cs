/*
 * Test view bound to MyModel; its initialize step only runs the base one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Tiny.UIFrame;
public class MyView : UnityGuiView<MyModel>
{
    protected override void OnInitialize()
    {
        base.OnInitialize();

    }
}
