/*
 * Describes the login screen to the UI framework: resource path under UI/AssetLoading, LoginView
 * as its view, the bottom UI layer, and loadFromBundle reported as false. It is the only context
 * shown that overrides that flag.
 */
using System;
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class LoginContext : ContextBase<LoginContext>, IContext
    {
        protected override string resourceskey
        {
            get { return "UI/AssetLoading/LoginUI"; }
        }

        protected override Type viewType
        {
            get { return typeof(LoginView); }
        }

        protected override UILayer canvasLayer
        {
            get { return UILayer.UIBottom; }
        }
        
        protected override bool loadFromBundle
        {
            get { return false; }
        }
    }
}
