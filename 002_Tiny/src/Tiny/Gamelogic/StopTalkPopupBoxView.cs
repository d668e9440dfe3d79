/*
 * Popup that shows one of two messages above a list of reward items. UpdateSelf picks the
 * description and button label from the StopTalkType and chooses one of two content containers by
 * item count. It fills that container by reusing existing children, cloning the itemBg template
 * for any extra items and hiding leftover rows. The backdrop and close button dismiss the popup;
 * confirm dismisses it and then runs confirmAction.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Tiny.UIFrame;
using Tiny.Utility;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    public class StopTalkPopupBoxView : UnityGuiView<StopTalkPopupBoxViewModel>
    {
        [UIPath("Bg")] public GameObject bg;

        [UIPath("Box/CloseBtn")] public GameObject closeBtn;

        [UIPath("Box/Title")] public Text title;
        [UIPath("Box/Desc0")] public Text desc0;
        [UIPath("Box/Desc1")] public Text desc1;
        [UIPath("Box/ItemBg")] public GameObject itemBg;
        [UIPath("Box/RewardList/ItemScrollView")] public ScrollRect itemScrollView;
        [UIPath("Box/RewardList/ItemScrollView/Viewport/Content")] public GameObject Content;
        [UIPath("Box/RewardList/ItemScrollView/Viewport/Content1")] public GameObject Content1;
        [UIPath("Box/ConfirmBtn")] public GameObject confirmBtn;
        [UIPath("Box/ConfirmBtn/Name")] public Text confirmBtnName;
        /// <summary>
        /// Optional callback set by the caller; confirming invokes it after Close.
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
            confirmAction?.Invoke();
        }

        public void UpdateSelf(StopTalkType type, List<ItemData> itemDataList)
        {
            // AddStopTalk shows desc0 with a "确定" (confirm) label; every other type shows desc1
            // with "领取" (claim).
            if (type == StopTalkType.AddStopTalk)
            {
                desc0.gameObject.SetActive(true);
                desc1.gameObject.SetActive(false);
                confirmBtnName.text = "确定";
            }
            else
            {
                desc0.gameObject.SetActive(false);
                desc1.gameObject.SetActive(true);
                confirmBtnName.text = "领取";
            }

            GameObject content;
            // Up to four items go into Content1 and five or more into Content; the unused
            // container is hidden, and the scroll view is pointed at the chosen one.
            if (itemDataList.Count <= 4)
            {
                Content.gameObject.SetActive(false);
                Content1.gameObject.SetActive(true);
                content = Content1;
            }
            else
            {
                Content.gameObject.SetActive(true);
                Content1.gameObject.SetActive(false);
                content = Content;
            }

            itemScrollView.content = content.transform.rectTransform();
            for (int i = 0; i < itemDataList.Count; i++)
            {
                GameObject itemGo;
                // Existing children are reused by index. Only when the list is longer than the
                // container's child count is itemBg cloned, with its scale copied onto the clone;
                // for example, 7 items in a Content with 5 children clones 2.
                if (i < content.transform.childCount)
                {
                    itemGo = content.transform.GetChild(i).gameObject;
                }
                else
                {
                    itemGo = Tools.AddChild(content, itemBg);
                    itemGo.transform.localScale = itemBg.transform.localScale;
                }

                itemGo.SetActive(true);
                itemGo.name = itemDataList[i].typeId.ToString();
                // Every row, reused or cloned, must have Icon and Count children; otherwise Find
                // returns null and GetComponent throws.
                Image itemIcon = itemGo.transform.Find("Icon").GetComponent<Image>();
                Text count = itemGo.transform.Find("Count").GetComponent<Text>();

                itemIcon.sprite = itemDataList[i].config.iconSprite;
                count.text = "X" + itemDataList[i].count.ToString();
            }

            // Children past the list length are hidden; for example, 3 items in a container of 6
            // rows hides rows 3 to 5, and an empty list hides every row of Content1.
            for (int i = itemDataList.Count;
                i < content.transform.childCount;
                i++)
            {
                content.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
