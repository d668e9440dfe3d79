/*
 * Registers the loading screen with the UI framework under the "GameLoadView" resource, with view
 * type GameLoadView on the popup-box layer. It also exposes a static onLoadComplete signal, which
 * GameLoadView dispatches after closing itself.
 */
using System;
using DG.Tweening;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Linq = System.Linq.Enumerable;



namespace Tiny.Gamelogic
{
    public class GameLoadContext : ContextBase<GameLoadContext>, IContext
    {
        protected override string resourceskey
        {
            get { return "GameLoadView"; }
        }

        protected override Type viewType
        {
            get { return typeof(GameLoadView); }
        }

        protected override UILayer canvasLayer
        {
            get { return UILayer.UIPopupBox; }
        }

        new public static strange.extensions.signal.impl.Signal onLoadComplete = new strange.extensions.signal.impl.Signal();
    }
}
