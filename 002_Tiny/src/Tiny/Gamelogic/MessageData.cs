/*
 * Serializable record of a message id plus a list of int ids, both public so Unity's serializer
 * stores them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Tiny.UIFrame;
using Tiny.Config;
using Tiny.Asset;
using DG.Tweening;
using System;
using Tiny.Utility;

namespace Tiny.Gamelogic
{
    [System.Serializable]
    public class MessageData
    {
        public int messageId;
        [SerializeField]
        public List<int> showMessageList = new List<int>();
    }
}
