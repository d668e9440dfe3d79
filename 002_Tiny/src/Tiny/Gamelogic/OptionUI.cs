/*
 * Builds one reply option button from a MessageConfig id. It shows the config's text, toggles the
 * Advert marker by message type, and reports clicks by dispatching itself on onClick, which
 * ChatView handles.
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
    public class OptionUI
    {

        public MessageConfig messageConfig;
        public Signal<OptionUI> onClick = new Signal<OptionUI>();
        public GameObject obj;
        public Text info;
        public GameObject advert;

        public OptionUI(GameObject go, int messageId)
        {
            obj = go;
            info = obj.transform.Find("Info/Info").GetComponent<Text>();
            advert = obj.transform.Find("Info/Advert").gameObject;

            messageConfig = ConfigManager.Instance.Get<MessageConfig>(messageId);

            PointerClickListener.Get(obj).onClick += OnClick;

            info.text = messageConfig.Text;

            // Type-6 options go through an ad in ChatView, so only they show the Advert marker.
            if (messageConfig.MessageType.Equals(6))
            {
                advert.SetActive(true);
            }
            else
            {
                advert.SetActive(false);
            }

            Debug.LogWarning("当前选项是否是广告 选项Id=" + messageId + ", Text=" + messageConfig.Text + ", MessageType=" + messageConfig.MessageType);
        }

        void OnClick(GameObject go)
        {
            onClick.Dispatch(this);
        }
    }
}
