/*
 * DevelopContext puts the develop screen, with resource key DevelopBg and view type DevelopView,
 * on the top UI layer. DevelopBindData is a component that holds a node, a stage and an unlock
 * skip id.
 */
using System;
using UnityEngine;
using Tiny.UIFrame;
using UnityEngine.UI;
using Tiny.Config;
using ProtoVO;
using Tiny.Gamelogic;
using Tiny.Utility;

namespace Tiny.Gamelogic
{
    public class DevelopBindData : MonoBehaviour
    {
        public DevelopNode Node;
        public DevelopStage Stage;
        public int UnlockSkipId;
    }

    public class DevelopContext : ContextBase<DevelopContext>, IContext
    {
        protected override string resourceskey => "DevelopBg";
        protected override Type viewType => typeof(DevelopView);

        /// <summary>
        /// 所在界面层级
        /// </summary>
        protected override Tiny.UIFrame.UILayer canvasLayer => global::Tiny.UIFrame.UILayer.UITop;
    }
}
