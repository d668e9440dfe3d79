/*
 * Plain data holders for tip and confirm dialogs. Some hold references to a prefab's transform,
 * texts and buttons. Others hold what one confirm dialog shows and the action each of its buttons
 * runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Tiny.Asset;
using System;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using Tiny.Config;
using DG.Tweening;

namespace Tiny.Gamelogic
{
    public class FloatTipData
    {
        public RectTransform tran;
        public Text text;
    }

    public class ConfirmFrameData
    {
        public Transform tran;
        public EventTriggerListener backBtn;
        public Text titleText;
        public Text contentText;
        public EventTriggerListener confirmBtn;
        public Text confirmText;
        public EventTriggerListener cancelBtn;
        public Text cancelText;
    }

    /// <summary>
    /// Content for a dialog with a single confirm button: title, body, button label and the action
    /// it runs.
    /// </summary>
    public class ConfirmSingleData
    {
        public bool backClickable;
        public string title;
        public string content;
        public string confirmStr;
        public Action confirmAction;
    }

    /// <summary>
    /// The same fields as ConfirmSingleData, plus a second, cancel button with its own label and
    /// action.
    /// </summary>
    public class ConfirmDoubleData
    {
        public bool backClickable;
        public string title;
        public string content;
        public string confirmStr;
        public Action confirmAction;
        public string cancelStr;
        public Action cancelAction;
    }
    
    /// <summary>
    /// References into a resource tip panel: icon and text, a go-to button, an unlock marker, a
    /// develop tip with its text, and an exit button.
    /// </summary>
    public class ResourceTipData
    {
        public Transform tran;
        public Image icon;
        public Text text;
        public EventTriggerListenerPlus gotoBtn;
        public Transform unlockTran;
        public RectTransform developTipTran;
        public Text developTipText;
        public EventTriggerListenerPlus exitBtn;
    }
}
