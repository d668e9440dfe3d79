/*
 * Opens the chest UI, loaded by the "ChestUI" key, as a ChestView on the middle UI layer through
 * ContextBase. When this component is disabled, it also closes the technology view.
 */
using System;
using UnityEngine;
using Tiny.UIFrame;

namespace Tiny.Gamelogic
{
    public class ChestContext : ContextBase<ChestContext>, IContext
    {
        protected override string resourceskey => "ChestUI";
        protected override Type viewType => typeof(ChestView);
        protected override UILayer canvasLayer => UILayer.UIMiddle;

        private void OnDisable() {
            TechnologyContext.Instance.CloseView<TechnologyView>(true);
        }

        #region IContext 接口
        GameObject IContext.gameObject => this.gameObject;
        Transform IContext.transform => this.transform;
        #endregion
    }
}
