/*
 * Drives a two-tab phone screen. The message tab switches between a message list (mesView) and a
 * chat panel (chatView). The task tab opens a separate TaskContext and parents its view under this
 * one. The selected tab is shown by swapping background, icon and text colour between the two
 * buttons, using sprites captured once after injection. Red dots on both buttons follow
 * MessageManager and TaskSignal events, which are subscribed after injection and removed in
 * OnDestroy.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.UI;
namespace Tiny.Gamelogic
{
    public class MessageView : UnityGuiView<MessageModel>
    {
        private const string CLOSE_BTN = "CloseBtn";
        private const string MESSAGE_VIEW = "MessageView";
        private const string CHAT_VIEW = "ChatView";
        private const string MESSAGE_BTN = "MessageBtn";
        private const string TASK_BTN = "TaskBtn";
        /// <summary>
        /// Unselected tab text colour, about (0.62, 0.76, 0.93), since each channel is its 0 to 255
        /// value divided by 255f.
        /// </summary>
        private readonly Color textGreyColor = new Color(158/255f, 194/255f, 238/255f, 1f);
        private UnityEngine.Sprite enableSprite;
        private UnityEngine.Sprite disableSprite;
        private UnityEngine.Sprite enableMessageSprite;
        private UnityEngine.Sprite disableMessageSprite;
        private UnityEngine.Sprite enableTaskSprite;
        private UnityEngine.Sprite disableTaskSprite;
        [UIPath(CLOSE_BTN)] public PointerClickListener closeBtn;
        [UIPath(MESSAGE_VIEW)] public MesView mesView;
        [UIPath(CHAT_VIEW)] public ChatView chatView;
        [UIPath(MESSAGE_BTN)] public PointerClickListener messageBtn;
        [UIPath(TASK_BTN)] public PointerClickListener taskBtn;
        private Transform taskRedPoint;
        protected override void Awake()
        {
            base.Awake();
        }
        public override void OnInjectComplete(List<object> components)
        {
            base.OnInjectComplete(components);
            
            // Background sprites are read from the buttons' starting images, so the prefab must
            // start with the message button looking selected. They are captured here, before
            // OnClick below swaps them.
            enableSprite = messageBtn.GetComponent<Image>().sprite;
            disableSprite = taskBtn.GetComponent<Image>().sprite;
            enableMessageSprite = transform.Find("MessageBtnNorml").GetComponent<Image>().sprite;
            disableMessageSprite = transform.Find("MessageBtnGrey").GetComponent<Image>().sprite;
            enableTaskSprite = transform.Find("TaskBtnNorml").GetComponent<Image>().sprite;
            disableTaskSprite = transform.Find("TaskBtnGrey").GetComponent<Image>().sprite;

            messageBtn.GetComponentInChildren<Text>().color = Color.white;
            messageBtn.transform.Find("Image").GetComponent<Image>().sprite = enableMessageSprite;
            taskBtn.GetComponentInChildren<Text>().color = textGreyColor;
            taskBtn.transform.Find("Image").GetComponent<Image>().sprite = disableTaskSprite;
            taskRedPoint = taskBtn.transform.Find("Red");
            taskRedPoint.gameObject.SetActive(Singleton<TaskSysManager>.Instance.SetRedPointTip());

            messageBtn.onClick += OnClick;
            taskBtn.onClick += OnClick;
            closeBtn.onClick += OnClick;

            // The view opens on the task tab. This overrides the message-selected look set just
            // above and opens TaskContext.
            OnClick(taskBtn.gameObject);
            MessageManager.Instance.onMessageReadSignal.AddListener(OnMessageRead);
            TaskSignal.TaskRedPointSignal.AddListener(RedPointTipEvent);
            // Called once by hand so the message red dot is correct before the first read signal
            // arrives.
            OnMessageRead();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        /// <summary>
        /// Every frame, each entry of MessageManager's list is passed to mesView.AddMessage, and
        /// then both sub views' Update methods are called from here.
        /// </summary>
        private void Update()
        {
            for (var i = 0; i < MessageManager.Instance.messageInfoList.Count; i++)
            {
                var x = MessageManager.Instance.messageInfoList[i];
                mesView.AddMessage(x);
            }

            mesView.Update();
            chatView.Update();
        }

        /// <summary>
        /// While this view is enabled, the player info bar uses its Message layout, which shows
        /// gold only. SetPlayerInfoTop also makes PlayerInfoContext move to the last sibling.
        /// </summary>
        private void OnEnable()
        {
            Singleton<SignalManager>.Instance.updatePlayerInfoType.Dispatch(PlayerInfoType.Message);
            Singleton<SignalManager>.Instance.SetPlayerInfoTop.Dispatch();
        }

        private void OnDisable()
        {
            Singleton<SignalManager>.Instance.updatePlayerInfoType.Dispatch(PlayerInfoType.Default);
        }

        public void ShowMessage()
        {
            mesView.obj.SetActive(true);
            chatView.obj.SetActive(false);
        }

        /// <summary>
        /// Opens the chat for an existing list entry. Unlike the tenantId overload, it does not
        /// close TaskContext.
        /// </summary>
        public void ShowChat(MessgeUI messageUi)
        {
            SetMessageBtnActive();
            mesView.obj.SetActive(false);
            chatView.obj.SetActive(true);

            chatView.Show(messageUi);
        }

        public void ShowChat(int tenantId)
        {
            SetMessageBtnActive();
            UIManager.Instance.Close<TaskContext>(true,true);
            mesView.obj.SetActive(false);
            chatView.obj.SetActive(true);
            // If the tenant has no list entry yet, its message is found in MessageManager and
            // added first, because the dictionary lookup below expects the key to exist.
            if (!mesView.messageDic.ContainsKey(tenantId))
            {
                var messageInfo = MessageManager.Instance.messageInfoList.Find(x => x.tenantId.Equals(tenantId));
                mesView.AddMessage(messageInfo);
            }
            chatView.Show(mesView.messageDic[tenantId]);
        }

        /// <summary>
        /// Besides unsubscribing, closes the TaskContext this view may have opened, because its
        /// view was parented under this transform.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            mesView.OnDestroy();
            chatView.OnDestroy();
            MessageManager.Instance.onMessageReadSignal.RemoveListener(OnMessageRead);
            TaskSignal.TaskRedPointSignal.RemoveListener(RedPointTipEvent);
            UIManager.Instance.Close<TaskContext>(true,true);
        }

        public void OnClick(GameObject go)
        {
            // The message tab responds only once the phone_info module is unlocked. Until then the
            // click does nothing.
            if (go.Equals(messageBtn.gameObject))
                if (Singleton<ModuleUnlockManager>.Instance.IsModuleUnlock(ModuleType.phone_info))
                {
                    SetMessageBtnActive();
                    mesView.obj.SetActive(true);
                    chatView.obj.SetActive(false);
                    UIManager.Instance.Close<TaskContext>(true,true);
                }

            if (go.Equals(taskBtn.gameObject))
                OpenTask();

            // Closing goes through a confirm window raised by signal with id 1001. The context
            // object is destroyed only when that window invokes the callback.
            if (go.Equals(closeBtn.gameObject))
                ActivitySignal.ActivityConfirmWinSignal.Dispatch(1001, delegate { Destroy(base.context.gameObject); },
                    null);
        }

        /// <summary>
        /// Hides both message panels and opens TaskContext, then reparents its TaskView into this
        /// view's hierarchy.
        /// </summary>
        public void OpenTask()
        {
            SetTalkBtnActive();
            mesView.obj.SetActive(false);
            chatView.obj.SetActive(false);
            var taskView = UIManager.Instance.Open<TaskContext>().GetView<TaskView>();
            taskView.SetParent(transform);
            taskView.Reveal();
        }

        /// <summary>
        /// Gives the message tab its selected look. SetTalkBtnActive is the mirror for the task
        /// tab; both must set the same three parts of each button.
        /// </summary>
        private void SetMessageBtnActive()
        {
            messageBtn.GetComponent<Image>().sprite = enableSprite;
            messageBtn.transform.Find("Image").GetComponent<Image>().sprite = enableMessageSprite;
            messageBtn.GetComponentInChildren<Text>().color = Color.white;
            taskBtn.GetComponent<Image>().sprite = disableSprite;
            taskBtn.GetComponentInChildren<Text>().color = textGreyColor;
            taskBtn.transform.Find("Image").GetComponent<Image>().sprite = disableTaskSprite;
        }

        private void SetTalkBtnActive()
        {
            messageBtn.GetComponent<Image>().sprite = disableSprite;
            messageBtn.GetComponentInChildren<Text>().color = textGreyColor;
            messageBtn.transform.Find("Image").GetComponent<Image>().sprite = disableMessageSprite;
            taskBtn.GetComponent<Image>().sprite = enableSprite;
            taskBtn.GetComponentInChildren<Text>().color = Color.white;
            taskBtn.transform.Find("Image").GetComponent<Image>().sprite = enableTaskSprite;
        }

        private void OnMessageRead()
        {
            var sw = MessageManager.Instance.HasNotReadMessage();
            messageBtn.transform.Find("Red").gameObject.SetActive(sw);
        }

        private void RedPointTipEvent(bool sw)
        {
            taskRedPoint.gameObject.SetActive(sw);
        }
    }
}
