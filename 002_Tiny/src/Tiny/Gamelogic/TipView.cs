/*
 * Turns tip requests raised through TipSignal into on-screen UI: floating text tips, a confirm
 * dialog with one or two buttons, a network-waiting overlay and a missing-resource prompt.
 * Listeners are attached in OnInitialize and removed in OnDestroy, so signals raised outside that
 * window reach no handler here. Each widget is built lazily on its first request and then kept.
 * The confirm dialog and the resource prompt are single shared instances, so a new request
 * overwrites whatever the previous one showed. Button handlers are replaced per request by
 * assigning onClick, while hide logic is appended to the caller's own action delegates.
 */
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;

namespace Tiny.Gamelogic
{
    public class TipView : UnityGuiView<TipModel>
    {
        /// <summary>
        /// Pool of floating tips; CreatFloatTip pops from it before it instantiates a new one.
        /// </summary>
        private Stack<FlutterPopupBox> floatTipStack = new Stack<FlutterPopupBox>();

        /// <summary>
        /// Cached confirm dialog widgets, built once by CreatConfirmFrame and shared by single- and
        /// double-button requests.
        /// </summary>
        private ConfirmFrameData confirmFrame;

        /// <summary>
        /// Waiting overlay, created on the first WeakNetworkEvent call.
        /// </summary>
        private Transform netWaiting;

        /// <summary>
        /// Cached missing-resource prompt widgets, built once by CreateResTip.
        /// </summary>
        private ResourceTipData resTip;

        protected override void Awake() 
        {
            base.Awake();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            TipSignal.floatTipSignal.AddListener(FloatTipEvent);
            TipSignal.ConfirmSingleSignal.AddListener(ConfirmSingleEvent);
            TipSignal.ConfirmDoubleSignal.AddListener(ConfirmDoubleEvent);
            TipSignal.WeakNetworkEvent += WeakNetworkEvent;
            TipSignal.ShowResTipSignal.AddListener(ShowResTipEvent);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            TipSignal.floatTipSignal.RemoveListener(FloatTipEvent);
            TipSignal.ConfirmSingleSignal.RemoveListener(ConfirmSingleEvent);
            TipSignal.ConfirmDoubleSignal.RemoveListener(ConfirmDoubleEvent);
            TipSignal.WeakNetworkEvent -= WeakNetworkEvent;
            TipSignal.ShowResTipSignal.RemoveListener(ShowResTipEvent);
            // Kills tweens registered with this view as target or id, so none keep running against
            // it after destruction.
            DOTween.Kill(this);
        }

        private void FloatTipEvent(string str)
        {
            FlutterPopupBox tip = CreatFloatTip();
            tip.SetContent(str);
            // Each tip is raised 45 units above its own current local position, e.g. a reused tip
            // at y=10 moves to y=55.
            tip.transform.localPosition = new Vector3(tip.transform.localPosition.x,
                tip.transform.localPosition.y + 45.0f, tip.transform.localPosition.z);
        }

        private FlutterPopupBox CreatFloatTip()
        {
            if (floatTipStack.Count != 0)
            {
                return floatTipStack.Pop();
            }

            // New tips come from the RentCostChangeTip prefab and sit under the popup-box canvas,
            // not under this view; passing false keeps their local layout.
            GameObject go = resourceLoader.Instantiate("RentCostChangeTip");
            go.transform.SetParent(UIManager.Instance.uiCanvasPopupBox, false);
            FlutterPopupBox tip = go.AddComponent<FlutterPopupBox>();
            return tip;
        }

        private void ConfirmSingleEvent(ConfirmSingleData data)
        {
            ConfirmFrameData frame = CreatConfirmFrame();
            frame.tran.gameObject.SetActive(true);
            // Appended after the caller's handlers, so the caller's action runs first and then the
            // dialog hides and the back button goes inert.
            data.confirmAction += () =>
            {
                frame.tran.gameObject.SetActive(false);
                frame.backBtn.onClick = null;
            };
            // Back-area clicks count as confirm only when allowed; otherwise backBtn's onClick
            // is cleared.
            if (data.backClickable)
            {
                frame.backBtn.onClick = (GameObject obj) =>
                {
                    data.confirmAction();
                };
            }
            else
            {
                frame.backBtn.onClick = null;
            }
            frame.titleText.text = data.title;
            frame.contentText.text = data.content;
            frame.confirmText.text = data.confirmStr;
            frame.confirmBtn.onClick = (GameObject obj) =>
            {
                data.confirmAction();
            };
            // Single-button layout: confirm is centred at x=0 and cancel hidden; the double
            // variant moves confirm to x=140.
            frame.confirmBtn.transform.localPosition = new Vector3(0,frame.confirmBtn.transform.localPosition.y,0);
            frame.cancelBtn.gameObject.SetActive(false);
        }

        private void ConfirmDoubleEvent(ConfirmDoubleData data)
        {
            ConfirmFrameData frame = CreatConfirmFrame();
            frame.tran.gameObject.SetActive(true);
            // Either outcome hides the shared frame and clears the back handler, after the
            // caller's own handlers have run.
            data.confirmAction += () =>
            {
                frame.tran.gameObject.SetActive(false);
                frame.backBtn.onClick = null;
            };
            data.cancelAction += () =>
            {
                frame.tran.gameObject.SetActive(false);
                frame.backBtn.onClick = null;
            };
            if (data.backClickable)
            {
                // In the two-button dialog a back click means cancel.
                frame.backBtn.onClick = (GameObject obj) =>
                {
                    data.cancelAction();
                };
            }
            else
            {
                frame.backBtn.onClick = null;
            }
            frame.titleText.text = data.title;
            frame.contentText.text = data.content;
            frame.confirmText.text = data.confirmStr;
            frame.confirmBtn.onClick = (GameObject obj) =>
            {
                data.confirmAction();
            };
            // Buttons are placed symmetrically, confirm at x=140 and cancel at -140, each keeping
            // its current y.
            frame.confirmBtn.transform.localPosition =new Vector3(140,frame.confirmBtn.transform.localPosition.y,0);
            frame.cancelBtn.gameObject.SetActive(true);
            frame.cancelText.text = data.cancelStr;
            frame.cancelBtn.onClick = (GameObject obj) =>
            {
                data.cancelAction();
            };
            frame.cancelBtn.transform.localPosition = new Vector3(-140,frame.cancelBtn.transform.localPosition.y,0);
        }

        private ConfirmFrameData CreatConfirmFrame()
        {
            if (confirmFrame != null)
            {
                return confirmFrame;
            }

            // Built from the Resources prefab and parented to this view; children are found by
            // path, so renaming Back, Title, Text, ConfirmBtn or CancelBtn in the prefab makes
            // Find return null here.
            Transform tran = GameObject.Instantiate(Resources.Load<GameObject>("UI/Confirm/ConfirmView")).transform;
            tran.SetParent(transform, false);
            ConfirmFrameData frame = new ConfirmFrameData();
            frame.tran = tran;
            frame.backBtn = EventTriggerListener.Get(frame.tran.Find("Back"));
            frame.titleText = frame.tran.Find("Title").GetComponent<Text>();
            frame.contentText = frame.tran.Find("Text").GetComponent<Text>();
            frame.confirmBtn = EventTriggerListener.Get(frame.tran.Find("ConfirmBtn"));
            frame.confirmText = frame.tran.Find("ConfirmBtn/Text").GetComponent<Text>();
            frame.cancelBtn = EventTriggerListener.Get(frame.tran.Find("CancelBtn"));
            frame.cancelText = frame.tran.Find("CancelBtn/Text").GetComponent<Text>();
            confirmFrame = frame;
            return confirmFrame;
        }

        private void WeakNetworkEvent(bool sw)
        {
            // sw true shows the overlay and false hides it; the overlay is created on the first
            // call even when sw is false.
            if (netWaiting == null)
                netWaiting = CreatNetWaiting();
            netWaiting.gameObject.SetActive(sw);
        }

        private Transform CreatNetWaiting()
        {
            Transform tran = GameObject.Instantiate(Resources.Load<GameObject>("UI/NetWaiting/NetWaiting")).transform;
            tran.SetParent(transform, false);
            return tran;
        }

        private ResourceTipData CreateResTip()
        {
            if (resTip != null)
                return resTip;

            resTip = new ResourceTipData();
            resTip.tran = resourceLoader.Instantiate("ResourceTip",transform).transform;
            resTip.icon = resTip.tran.Find("Icon").GetComponent<Image>();
            resTip.text = resTip.tran.Find("Tip").GetComponent<Text>();
            resTip.gotoBtn = EventTriggerListenerPlus.Get(resTip.tran.Find("GoToBtn"));
            resTip.unlockTran = resTip.tran.Find("UnlockTip");
            resTip.developTipTran = resTip.tran.Find("UnlockTip/Frame") as RectTransform;
            resTip.developTipText = resTip.tran.Find("UnlockTip/Text").GetComponent<Text>();
            resTip.exitBtn = EventTriggerListenerPlus.Get(resTip.tran.Find("Exit"));
            // Exit is wired only once because the prompt is cached; it just hides the prompt and
            // runs no caller action.
            resTip.exitBtn.onClick = (GameObject go, UnityEngine.EventSystems.PointerEventData pointerEventData) =>
            {
                resTip.tran.gameObject.SetActive(false);
            };
            return resTip;
        }
        /// <summary>
        /// Shows the prompt for item resId needing count units: icon and name come from ItemConfig,
        /// the owned amount from GameData; the go-to button runs action and then hides the prompt,
        /// and a non-empty str shows the unlock note.
        /// </summary>
        public void ShowResTipEvent(int resId, int count, Action action,string str)
        {
            var data = CreateResTip();
            data.tran.gameObject.SetActive(true);
            var item = Singleton<Config.ConfigManager>.Instance.Get<Config.ItemConfig>(resId);
            data.icon.sprite = Tiny.Utility.MonoSingleton<GameManager>.Instance.LoadSprite(item.Icon);
            var itemData = Singleton<GameData>.Instance.GetGeneralItem(resId);
            // Label is a prefix, the item name, then owned/needed in red rich text; a missing
            // owned record reads as 0, so owning 3 of 10 shows 3/10 and owning none shows 0/10.
            data.text.text = "缺少"+item.Name+" <color=#EA1515>" + (itemData == null ? "0" : itemData.count.ToString()) + "/"+count+"</color>";
            data.gotoBtn.onClick = (go, eventData) =>
            {
                action();
                data.tran.gameObject.SetActive(false);
            };
            data.unlockTran.gameObject.SetActive(!string.IsNullOrEmpty(str));
            data.developTipText.text = str;
            // The note text is widened to its preferred width and its frame to 40 more, e.g. a
            // preferred width of 200 gives a 240-wide frame; heights are kept.
            data.developTipText.rectTransform.sizeDelta = new Vector2(data.developTipText.preferredWidth, data.developTipText.rectTransform.sizeDelta.y);
            data.developTipTran.sizeDelta = new Vector2(data.developTipText.preferredWidth+40, data.developTipTran.sizeDelta.y);
        }
    }
}
