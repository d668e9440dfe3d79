/*
 * Shows a loading bar. Callers report finished units through AddProgress, which sets a target
 * fraction of maxCount. Update then grows the shown fill toward that target by elapsed time, and
 * once the fill reaches 1 and the count is complete, it closes the loading context and dispatches
 * onLoadComplete.
 */
using System.Collections.Generic;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class GameLoadView : UnityGuiView<GameLoadModel>
    {
        [UIPath("imgLoadingbg/imgLoading")] public Image bar;

        float progress;
        float tmpProgress;
        int cur;
        /// <summary>
        /// One unit per building config plus six more. For example, 10 configs give 16, so
        /// AddProgress at cur 4 yields 0.25.
        /// </summary>
        int maxCount
        {
            get {
                return ConfigManager.Instance.GetDataList<BuildingBaseConfig>().Count + 6;
            }
        }

        public override void OnInjectComplete(List<object> components)
        {
            base.OnInjectComplete(components);
            bar.fillAmount = 0;
            tmpProgress = 0;
            cur = 0;

            MonoSingleton<SDKManager>.Instance.EnterLoadingEvent();
        }

        public void AddProgress(int addValue = 1)
        {
            cur += addValue;
            progress = (float)cur / (float)maxCount;
        }

        protected override void Update()
        {
            base.Update();
            // Fill grows by the frame time, halved for frames over 0.2 seconds, so an empty bar
            // needs about a second of play to fill. Because the check comes before the add, the
            // fill can pass the target by up to one step.
            if (tmpProgress <= progress)
            {
                float t = Time.deltaTime;
                if (t > 0.2f)
                {
                    t /= 2;
                }
                tmpProgress += t;    
            }
            bar.fillAmount = tmpProgress;

            if (tmpProgress >= 1 && cur >= maxCount)
            {
                UIManager.Instance.Close<GameLoadContext>(true, true);
                GameLoadContext.onLoadComplete.Dispatch();
            }
        }
    }
}
