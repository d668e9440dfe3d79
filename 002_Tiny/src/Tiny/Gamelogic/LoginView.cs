/*
 * Login screen view that starts by showing asset loading progress and later switches to the login
 * controls. Awake finds child widgets, hooks the login button and subscribes to loading, IDFA
 * guide and update text/progress signals; OnDestroy removes those same listeners. EnterLoading and
 * EnterLogin switch between the two modes. A login click is throttled to once per 3 seconds and
 * goes to LoginModel.Login in inner-debug mode, or to the SDK otherwise.
 */
using DG.Tweening;
using Tiny;
using Tiny.Asset;
using Tiny.Timers;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class LoginView : UnityGuiView<LoginModel>
    {
        /// 登录按钮
        [UIPath("LoginBtn")] public GameObject loginBtn;

        /// 账号输入框
        [UIPath("AccountInput")] public InputField accountInput;

        //词条
        private Text wordsTip;

        //登录按钮下方背景
        private UnityEngine.UI.Image m_imgLoadingbg;

        //进度条
        private UnityEngine.UI.Image m_imgLoading;

        [UIPath("IDFAGuide")] public GameObject idfaGuide;
        [UIPath("IDFAGuide/Guide")] public GameObject guide;

        bool m_isFirstLogin = true;

        protected override void Awake()
        {
            base.Awake();
            wordsTip = transform.Find("WordsTip").GetComponent<Text>();
            m_imgLoadingbg = transform.Find("imgLoadingbg").GetComponent<Image>();
            m_imgLoading = transform.Find("imgLoadingbg/imgLoading").GetComponent<Image>();
            EventTriggerListener.Get(loginBtn).onClick = OnClickLoginBtn;

            // The view opens in loading mode with the login controls hidden.
            ShowLoading(true);
            ShowLogin(false);

            Singleton<SignalManager>.Instance.AssetLoading.AddListener(ReflashLoading);
            Singleton<SignalManager>.Instance.ShowHideIDFAGuide.AddListener(OnShowHideIDFAGuide);

            //词条事件
            AddressablesUpdateSignal.WordsSignal.AddListener(WordsTipEvent);
            //进度事件
            AddressablesUpdateSignal.ProgressSignal.AddListener(ProgressEvent);

            idfaGuide.SetActive(false);

            Debug.Log("LoginView Awake 完毕");
        }

        void Start()
        {

        }

        public override void OnDestroy()
        {
            Singleton<SignalManager>.Instance.AssetLoading.RemoveListener(ReflashLoading);
            Singleton<SignalManager>.Instance.ShowHideIDFAGuide.RemoveListener(OnShowHideIDFAGuide);

            //词条事件
            AddressablesUpdateSignal.WordsSignal.RemoveListener(WordsTipEvent);
            //进度事件
            AddressablesUpdateSignal.ProgressSignal.RemoveListener(ProgressEvent);
        }
        
        /// <summary>
        /// Cooldown in seconds: a click sets it to 3, and Update counts it down each frame.
        /// </summary>
        float m_loginBtnClickInterval = 0f;
        void Update() 
        {
            if(m_loginBtnClickInterval > 0)
            {
                m_loginBtnClickInterval -= Time.deltaTime;
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            Binder.Add<string>("Account", OnAccountValueChanged);
            Binder.Add<bool>("IsSDK", OnIsSDKValueChanged);
        }

        /// <summary>
        /// 显示登录界面
        /// </summary>
        public void ShowLogin(bool show)
        {
            loginBtn.SetActive(show);
            accountInput.gameObject.SetActive(show);
            // The account input stays hidden unless the login type is InnerDebug, so other types
            // show only the button.
            if (MonoSingleton<AppController>.Instance.loginType != LoginType.InnerDebug)
            {
                accountInput.gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// 显示Loading界面
        /// </summary>
        public void ShowLoading(bool show)
        {
            wordsTip.gameObject.SetActive(show);
            m_imgLoadingbg.gameObject.SetActive(show);
        }

        public void EnterLoading()
        {
            ShowLoading(true);
            ShowLogin(false);
        }

        public void EnterLogin()
        {

            ShowLoading(false);
            ShowLogin(true);
            // The tracking-authority check runs 0.1 seconds after the login controls appear.
            vp_Timer.In(0.1f, () =>
             {
                 Debug.Log("LoginView 延时0.1秒，开始检查IDFA权限");
                 MonoSingleton<SDKManager>.Instance.GetAdvertisingTrackingAuthority();
             }, null);
        }

        /// <summary>
        /// 刷新进度条
        /// </summary>
        /// <param name="curIndex"></param>
        /// <param name="sum"></param>
        public void ReflashLoading(int curIndex, int sum)
        {
            // The index is cast before dividing, so this is float division; for example, 3 of 12
            // gives a fill of 0.25.
            float val = (float) curIndex / sum;
            m_imgLoading.fillAmount = val;
        }

        private void OnShowHideIDFAGuide(bool value)
        {
            idfaGuide.SetActive(value);
        }

        #region 事件处理
        //登录按钮点击
        private void OnClickLoginBtn(GameObject go)
        {
            Debug.Log("点击登录按钮");
            // Clicks while the cooldown is above 0 are ignored. For example, a second click 1
            // second later finds about 2 seconds left and does nothing.
            if (m_loginBtnClickInterval <= 0)
            {
                m_loginBtnClickInterval = 3f;
                

                if (MonoSingleton<AppController>.Instance.loginType == LoginType.InnerDebug)
                {
                    // BindingContext is the LoginModel, so this posts the typed account to the
                    // HTTP login server.
                    BindingContext.Login(accountInput.text);
                }
                else
                {
                    MonoSingleton<SDKManager>.Instance.Login();
                }
            }
        }

        #endregion

        #region 事件响应
        private void OnAccountValueChanged(string oldValue, string newValue)
        {
            // Keeps the input field in step with the model's Account, including the saved account
            // loaded on initialize.
            accountInput.text = newValue;
        }

        private void OnIsSDKValueChanged(bool oldValue, bool newValue)
        {

        }


        #endregion

        #region 启动场景热更
        /// <summary>
        /// 词条
        /// </summary>
        void WordsTipEvent(string str)
        {
            Debug.Log("更新状态说明：" + str);
            wordsTip.text = str;
        }
        /// <summary>
        /// 进度
        /// </summary>
        void ProgressEvent(float val)
        {
            // Here the value is used directly as the fill fraction, while ReflashLoading derives
            // it from a count.
            m_imgLoading.fillAmount = val;
        }
        #endregion
    }
}
