/*
 * What one guide step shows: the highlighted hole (centre and size, in the guide canvas), the
 * finger, whether the hole takes the tap (clickAction) and what a tap on the mask does
 * (maskAction).
 */
using System;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;

namespace Tiny
{
    public class GuideTipData
    {
        /// <summary>
        /// 镂空中心
        /// </summary>
        public Vector2 tarPos;

        /// <summary>
        /// 镂空大小
        /// </summary>
        public Vector2 hollowedArea;

        public bool finger;

        public Vector2 fingerPos;

        public FingerDir fingerDir;

        /// <summary>
        /// 镂空区域是否可点击
        /// </summary>
        public bool clickable;

        public Action clickAction;

        /// <summary>
        /// 点击遮罩
        /// </summary>
        public Action maskAction;

        public bool showMask = true;

        /// <summary>
        /// UI世界坐标转引导界面坐标
        /// </summary>
        public Vector2 ToUIPos(Vector3 worldPos)
        {
            return Tools.GetWorldUIToLocalUIPoint(MonoSingleton<UIManager>.Instance.uiCanvasPopupBox, worldPos);
        }
    }
}
