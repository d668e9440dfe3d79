/*
 * Static signals shared across the program for guide events; guideStepSignal carries GuideId
 * values, and ExhibitionGuide both listens to it and dispatches on it.
 */
namespace Tiny.Gamelogic
{
    using strange.extensions.signal.impl;
    using UnityEngine;

    public class GuideSignal
    {
        // 引导步骤signal
        public static Signal<int> guideStepSignal = new Signal<int>();

        // 引导服务小二,参数:指向箭头下面指向的坐标
        public static Signal<Transform> guideServiceSignal = new Signal<Transform>();

        // 引导开始服务小二
        public static Signal guideStartServiceSignal = new Signal();
    }
}
