/*
 * Context for the player info bar. It loads PlayerInfoUI, builds a PlayerInfoView and places it on
 * the top UI layer. On the SetPlayerInfoTop signal it moves itself to the last sibling, which in
 * Unity UI draws it above its siblings. MessageView raises this signal when it becomes enabled.
 */
using System;
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 玩家属性栏ui管理类
    /// </summary> 
    public class PlayerInfoContext : ContextBase<PlayerInfoContext>, IContext
    {
        protected override string resourceskey
        {
            get { return "PlayerInfoUI"; }
        }

        protected override Type viewType
        {
            get { return typeof(PlayerInfoView); }
        }
        protected override UILayer canvasLayer
        {
            get
            {
                return UILayer.UITop;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // The listener lasts for the whole life of the context and is removed in OnDestroy.
            Singleton<SignalManager>.Instance.SetPlayerInfoTop.AddListener(OnSetPlayerInfoTop);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Singleton<SignalManager>.Instance.SetPlayerInfoTop.RemoveListener(OnSetPlayerInfoTop);
        }

        private void OnSetPlayerInfoTop()
        {
            transform.SetAsLastSibling();
        }

        GameObject IContext.gameObject
        {
            get { return base.gameObject; }
        }

        Transform IContext.transform
        {
            get { return base.transform; }
        }
    }
}
