/*
 * Wraps one row of the message list. The constructor finds the row's child objects by path, fills
 * in the tenant's name and icon from WritersConfig, and sets the preview text. Clicks on the row
 * and its close button are turned into onClick and closeSignal. messageConfig describes the
 * previewed message and is refreshed by UpdateText, which MesView calls on each update.
 */
using UnityEngine;
using UnityEngine.UI;
using Tiny.UIFrame;
using Tiny.Config;
using Tiny.Asset;
using DG.Tweening;
using Tiny.Utility;
using strange.extensions.signal.impl;

namespace Tiny.Gamelogic
{
    [System.Serializable]
    public class MessgeUI
    {

        public MessageInfo messageInfo;

        public WritersConfig tenantConfig;
        public MessageConfig messageConfig;

        public GameObject obj;
        public Text name;
        public Image icon;
        public Text info;
        public GameObject red;
        public GameObject closeBtn;
        public Signal<MessgeUI> onClick = new Signal<MessgeUI>();
        public Signal<MessgeUI> closeSignal = new Signal<MessgeUI>();

        ResourceLoader loader = new ResourceLoader();

        public MessgeUI(GameObject go, MessageInfo data)
        {
            messageInfo = data;
            tenantConfig = ConfigManager.Instance.Get<WritersConfig>(messageInfo.tenantId);

            obj = go;
            name = obj.transform.Find("Name").GetComponent<Text>();
            icon = obj.transform.Find("Icon/Icon").GetComponent<Image>();
            info = obj.transform.Find("Info").GetComponent<Text>();
            red = obj.transform.Find("Red").gameObject;
            closeBtn = obj.transform.Find("CloseBtn").gameObject;

            name.text = tenantConfig.Name;
            icon.sprite = loader.LoadAsset<Sprite>(tenantConfig.Icon);

            UpdateText();

            PointerClickListener.Get(obj).onClick += OnClick;
            PointerClickListener.Get(closeBtn).onClick += OnClickClose;
        }

        public void UpdateText()
        {
            SingleMessageInfo showMessageInfo = messageInfo.GetShowMessage();

            // With nothing to show, the previous text and messageConfig are kept.
            if (showMessageInfo == null)
            {
                return;
            }
            messageConfig = ConfigManager.Instance.Get<MessageConfig>(showMessageInfo.configId);
            // A text of 17 or more characters is cut: a 20-character text shows its first 17
            // characters plus "..", and one of exactly 17 also gets the "..".
            if (messageConfig.Text.Length >= 17)
            {
                info.text = messageConfig.Text.Substring(0, 17) + "..";
            }
            else
            {
                info.text = messageConfig.Text;
            }
        }

        void OnClick(GameObject go)
        {
            // Only clicks on the row itself are forwarded.
            if(go == obj)
                onClick.Dispatch(this);
        }
        void OnClickClose(GameObject go)
        {
            if (go == closeBtn)
            {
                // MesView restores the red dot if the removal is cancelled.
                closeSignal.Dispatch(this);
                red.SetActive(false);
            }
        }
    }
}
