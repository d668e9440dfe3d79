/*
 * Test view model that only adds warning logs to its base initialize and destroy steps, calling
 * the base first.
 */
using Tiny;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.Events;

public class MyModel : ViewModelBase
{

    protected override void OnInitialize()
    {
        base.OnInitialize();
        Debug.LogWarning("初始化！");
    }

    public override void OnDestory()
    {
        base.OnDestory();
        Debug.LogWarning("销毁！");
    }
}
