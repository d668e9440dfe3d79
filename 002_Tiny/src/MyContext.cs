/*
 * Test UI context on the bottom canvas layer, loaded under resource key MyView. Its Awake adds a
 * MyView view named MyView2 as root after the base setup, it reports TestView as its view type,
 * and its explicit IContext members forward to its own gameObject and transform.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Tiny.UIFrame;

/// <summary>
/// 首页的view model.
/// 请将其映射到一个IView类型的prefab上.
/// </summary>
public class MyContext : ContextBase<MyContext>, IContext
{
    protected override UILayer canvasLayer { get { return  UILayer.UIBottom; } }
    protected override string resourceskey
    {
        get { return "MyView"; }
    }

    /// <summary>
    /// 当控制器创建的时候被调用
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        //添加一个view，且为根节点
        AddView<MyView>("MyView2");
    }

    protected override Type viewType => typeof(Assets.Sources.Views.TestView);


    GameObject IContext.gameObject => this.gameObject;//MonoBehaviour已经有这个属性

    Transform IContext.transform => this.transform;//MonoBehaviour已经有这个属性
}
