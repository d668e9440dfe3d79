/*
 * Confirmation popup for recruiting. The backdrop and close button dismiss it, while the confirm
 * button dismisses it and then runs confirmAction, a callback assigned by the caller. A close
 * sound plays whenever the view is disabled.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Tiny.Utility;
using Tiny.UIFrame;

namespace Tiny.Gamelogic
{
    public class RecruitConfirmPopupBoxView : UnityGuiView<RecruitConfirmPopupBoxViewModel>
    {
        [UIPath("Bg")] public GameObject bg;

        [UIPath("Box/Count")] public Text count;

        [UIPath("Box/CloseBtn")] public GameObject closeBtn;
        [UIPath("Box/ConfirmBtn")] public GameObject confirmBtn;

        /// <summary>
        /// Optional; when left null, confirming only closes the popup.
        /// </summary>
        public Action confirmAction;

        protected override void Awake()
        {
            base.Awake();

            PointerClickListener.Get(bg).onClick = OnClickBg;
            PointerClickListener.Get(closeBtn).onClick = OnClickCloseBtn;
            PointerClickListener.Get(confirmBtn).onClick = OnClickConfirmBtn;
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        void OnDisable()
        {
            AudioManager.Instance.PlayEffect("ui_interfaceclose");
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        private void OnClickBg(GameObject go)
        {
            BindingContext.Close();
        }

        private void OnClickCloseBtn(GameObject go)
        {
            BindingContext.Close();
        }

        private void OnClickConfirmBtn(GameObject go)
        {
            BindingContext.Close();
            // Invoked after Close. Unity's Destroy removes the GameObject only at the end of the
            // frame, so this field is still readable here.
            confirmAction?.Invoke();
        }
    }
}
