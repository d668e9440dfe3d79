/*
 * Wraps one chat-message GameObject and fills its Icon and Info children from the MessageConfig
 * looked up by the message's configId. With a completion callback, a coroutine run on UIManager
 * animates a dotted placeholder for about 1.8 seconds, then shows the text, invokes the callback,
 * plays any configured sound and may spawn a money shower. Without a callback, the text appears at
 * once and the shower check runs immediately. A FlyIcon of 0 triggers the shower on either path,
 * and StopMoneyRain and StopInputText cut the effects short.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Tiny.Asset;
using Tiny.Config;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    [System.Serializable]
    public class ChatUI
    {
        private bool isStopRain = false;
        private bool isStopShow = false;
        public SingleMessageInfo singeMessageInfo;
        public bool tenant;
        public MessageConfig messageConfig;

        public GameObject obj;
        public Image icon;
        public Text info;

        /// <summary>
        /// Kept so StopInputText stops the same enumerator instance that the constructor handed to
        /// UIManager.
        /// </summary>
        private IEnumerator coroutineShowInfo;

        List<GameObject> rainList = new List<GameObject>();
        List<Tweener> rainTweenList = new List<Tweener>();
        ResourceLoader loader=new ResourceLoader();

        public ChatUI(GameObject go, SingleMessageInfo data, System.Action onChatEnd=null)
        {
            singeMessageInfo = data;
            obj = go;
            icon = go.transform.Find("Icon/Icon").GetComponent<Image>();
            info = go.transform.Find("Info/Info").GetComponent<Text>();
            tenant = data.isTenant;
            messageConfig = Singleton<ConfigManager>.Instance.Get<MessageConfig>(data.configId);
            // The enumerator is always created but only started when a callback exists, so
            // StopInputText always has a non-null target.
            coroutineShowInfo = OnShowInfo(messageConfig.Text, onChatEnd);
            if (onChatEnd != null)
            {
                MonoSingleton<UIFrame.UIManager>.Instance.StartCoroutine(coroutineShowInfo);
            }
            else
            {
                info.text = messageConfig.Text;
                if (messageConfig.FlyIcon == 0)
                {
                    MoneyRain();
                }
            }
        }

        public void SetIcon(string str)
        {
            icon.sprite = loader.LoadSprite(str);
        }

        /// <summary>
        /// isStopShow is read once, before the first frame, so the whole reveal is skipped if
        /// StopInputText ran before the coroutine began. Each dot step waits 0.6 s, giving 3 × 0.6
        /// = 1.8 s before msg replaces the placeholder.
        /// </summary>
        IEnumerator OnShowInfo(string msg, System.Action onChatEnd)
        {
            if (!isStopShow)
            {
                info.text = "正在输入";
                for (int i = 0; i < 3; i++)
                {
                    switch (i)
                    {
                        case 0:
                            info.text = "正在输入.";
                            break;
                        case 1:
                            info.text = "正在输入..";
                            break;
                        case 2:
                            info.text = "正在输入...";
                            break;
                    }
                    yield return new WaitForSeconds(0.6f);
                }
                info.text = msg;
                onChatEnd?.Invoke();
                if (!string.IsNullOrEmpty(messageConfig.BGM) )
                {
                    AudioManager.Instance.PlayEffect(messageConfig.BGM);
                }
                if (messageConfig.FlyIcon == 0)
                {
                    MoneyRain();
                }
            }
        }
  
        void MoneyRain()
        {
            // The shower sits on the popup canvas, scaled ×500 and 600 units above centre.
            // DestroySelf(3) removes it after 3 seconds unless StopMoneyRain destroys it earlier.
            var rain = loader.Instantiate("DollarbillShower", null, false);
            rain.transform.SetParent(UIFrame.UIManager.Instance.uiCanvasPopupBox,false);
            rain.transform.localScale = Vector3.one * 500;
            rain.transform.localPosition = new Vector3(0, 600);
            rain.DestroySelf(3);
            rainList.Add(rain);
        }

        /// <summary>
        /// Kills every tracked tween and destroys every tracked shower instance, then empties both
        /// lists so a second call does nothing.
        /// </summary>
        public void StopMoneyRain()
        {
            for (int i = 0; i < rainTweenList.Count; i++)
            {
                rainTweenList[i].Kill();
            }
            for (int i = 0; i < rainList.Count; i++)
            {
                loader.DestroyInstance(rainList[i]);
            }
            rainList.Clear();
            rainTweenList.Clear();
            isStopRain = true;
        }

        public void StopInputText()
        {
            isStopShow = true;
            MonoSingleton<UIFrame.UIManager>.Instance.StopCoroutine(coroutineShowInfo);
        }
    }
}
