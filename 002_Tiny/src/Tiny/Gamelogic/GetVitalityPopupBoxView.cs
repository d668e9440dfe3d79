/*
 * Popup view offering a reward for watching an ad. It wires the backdrop and play button to its
 * view model, shows the reward amount from the ad manager's current popup ad data, and plays a
 * close sound whenever it is disabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Tiny.UIFrame;
using Tiny.Utility;

namespace Tiny.Gamelogic
{
    public class GetVitalityPopupBoxView : UnityGuiView<GetVitalityPopupBoxViewModel>
    {
        [UIPath("Bg")] public GameObject bg;
        [UIPath("Box/RewardCount")] public Text rewardCount;
        [UIPath("Box/PlayBtn")] public GameObject playBtn;

        protected override void Awake()
        {
            base.Awake();

            PointerClickListener.Get(bg).onClick = OnClickBg;
            PointerClickListener.Get(playBtn).onClick = OnClickPlayBtn;
        }

        // Use this for initialization
        void Start()
        {
            // Reads index 1 of the current popup ad's reward list, so that list needs at least two
            // entries; for example, a value of 5 shows "+5".
            rewardCount.text = "+" + MonoSingleton<AdManager>.Instance.curPopupBoxAdData.config.rewardList[1];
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

        private void OnClickPlayBtn(GameObject go)
        {
            BindingContext.PlayAd();
        }
    }
}
