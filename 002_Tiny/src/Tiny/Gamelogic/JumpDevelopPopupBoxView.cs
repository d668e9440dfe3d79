/*
 * Popup that describes a locked module and can jump to it. UpdateSelf caches the unlock config and
 * fills the title, description, icon and an unlock hint built from tip templates. The jump button
 * then closes the popup and asks the game manager to open the context given by the cached config's
 * SkipID. Tapping the backdrop only closes the popup, and disabling plays a close sound.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Tiny.UIFrame;
using Tiny.Utility;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    public class JumpDevelopPopupBoxView : UnityGuiView<JumpDevelopPopupBoxViewModel>
    {
        [UIPath("Bg")] public GameObject bg;
        [UIPath("Box/Desc")] public Text desc;
        [UIPath("Box/JumpBtn")] public GameObject jumpBtn;
        [UIPath("Box/Title")] public Text title;

        [UIPath("Box/Icon")] public Image icon;

        [UIPath("Box/JumpTipBg/JumpTip")] public Text jumpTip;

        /// <summary>
        /// Set only by UpdateSelf; OnClickJumpBtn reads SkipID from it, so UpdateSelf must run
        /// before the jump button is clicked.
        /// </summary>
        private ModuleUnlockConfig m_config;

        protected override void Awake()
        {
            base.Awake();

            PointerClickListener.Get(bg).onClick = OnClickBg;
            PointerClickListener.Get(jumpBtn).onClick = OnClickJumpBtn;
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

        private void OnClickJumpBtn(GameObject go)
        {
            BindingContext.Jump();
            BindingContext.Close();
            MonoSingleton<GameManager>.Instance.OpenContextFromConfig(m_config.SkipID);
        }

        public void UpdateSelf(ModuleUnlockConfig config)
        {
            m_config = config;
            title.text = config.Name;
            desc.text = config.Dec;
            icon.sprite = MonoSingleton<GameManager>.Instance.LoadSprite(config.Icon);
            string remain = "";
            // -1 marks an unused unlock condition. If both conditions are set, the stage hint
            // below overwrites the point hint; if neither is set, the tip text is empty.
            if (config.DevelopPointUnlock != -1)
            {
                TipsConfigData m_tipsConfigData = ConfigManager.Instance.Get<TipsConfigData>(9900001);
                DevelopPointConfig config2 =
                    ConfigManager.Instance.Get<DevelopPointConfig>(config.DevelopPointUnlock);
                // The tip template's Dec is a format string whose {0} receives the required point
                // count (Nums).
                remain = string.Format(m_tipsConfigData.Dec, config2.Nums);
            }

            if (config.DevelopStageUnlock != -1)
            {
                TipsConfigData m_tipsConfigData = ConfigManager.Instance.Get<TipsConfigData>(9900002);
                DevelopStageConfig stageConfig =
                    ConfigManager.Instance.Get<DevelopStageConfig>(config.DevelopStageUnlock);
                // Same pattern with template 9900002, filling {0} with the stage's name.
                remain = string.Format(m_tipsConfigData.Dec, stageConfig.Name);
            }

            jumpTip.text = remain;
        }
    }
}
