/*
 * Registers the message UI with the UI framework. MessageContext names the resource key and the
 * MessageView type, places the view on the top canvas layer, and forwards IContext's gameObject
 * and transform to its base. MessageModel is an empty view model.
 */
using System;
using UnityEngine;
using Tiny.Asset;
using Tiny.UIFrame;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    public class MessageContext : ContextBase<MessageContext>, IContext
    {
        protected override string resourceskey { get { return "MessageView"; } }

        protected override Type viewType { get { return typeof(MessageView); } }

        protected override UILayer canvasLayer { get { return UILayer.UITop; } }

        GameObject IContext.gameObject { get { return base.gameObject; } }
        Transform IContext.transform { get { return base.transform; } }
    }

    /// <summary>
    /// 对话
    /// </summary>
    public class MessageModel : ViewModelBase
    {

    }
}
