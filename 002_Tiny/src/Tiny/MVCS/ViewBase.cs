/*
 * View subclass that adds nothing to strange's View base.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
namespace Tiny.MVCS
{
    public class ViewBase : View
    {
    }
}
