/*
 * Holds static signals shared across the program, so any code can raise floating tips, confirm
 * dialogs, network-waiting state or missing-resource prompts without a reference to the tip view.
 */
using Tiny.UIFrame;
using UnityEngine;
using System;
using Tiny.Asset;
using Tiny;
using strange.extensions.signal.impl;

namespace Tiny.Gamelogic
{
    public class TipSignal
    {
        /// <summary>
        /// Carries the tip text; each dispatch shows one floating tip while a listener is attached.
        /// </summary>
        public static Signal<string> floatTipSignal = new Signal<string>();
        public static Signal<ConfirmSingleData> ConfirmSingleSignal = new Signal<ConfirmSingleData>();
        public static Signal<ConfirmDoubleData> ConfirmDoubleSignal = new Signal<ConfirmDoubleData>();

        /// <summary>
        /// 网差事件
        /// </summary>
        public static Action<bool> WeakNetworkEvent;
        /// <summary>
        /// 网差信号
        /// </summary>
        public static Signal<bool> WeakNetworkSignal = new Signal<bool>();

        /// <summary>
        /// 展示资源不够的tip信号
        /// </summary>
        public static Signal<int, int, Action, string> ShowResTipSignal = new Signal<int, int, Action, string>();
    }
}
