/*
 * Drives the main city bottom menu, a grid whose children are named "0" to "4" and parsed as
 * indices. A click first changes which button shows its "Select" child, then asks
 * MainCityViewTopModel to open the matching panel, and applies the new selection only if the model
 * reports that the panel opened. Child "2" also holds a "City" object; clicking "2" while City is
 * shown collapses every panel instead. The view also keeps each button's "RedTip" in line with
 * unlock state and manager checks, refreshed by several signals. Listeners added in Awake are
 * removed in OnDestroy.
 */
using System;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class MainCityTopView : UnityGuiView<MainCityViewTopModel>
    {
        [UIPath("MainMenu")] public GameObject mainMenu;
        [UIPath("MainMenu/Grid")] public GameObject mainMenuGrid;
        private GameObject cityObj;

        protected override void Awake()
        {
            base.Awake();
            MonoSingleton<SDKManager>.Instance.PlayerStateEvent(106, "进入主界面");
            MonoSingleton<SDKManager>.Instance.EnterMainCityEvent();
            // cityObj lives under button "2", so clicks on that button are handled differently
            // from the others.
            cityObj = mainMenuGrid.transform.Find("2/City").gameObject;
            // Every grid child gets the same handler, so any child whose name is not an integer
            // would make int.Parse in OnClickMainMenuBtn throw.
            foreach (Transform trans in this.mainMenuGrid.transform)
            {
                PointerClickListener
                    .Get(trans.gameObject)
                    .onClick = OnClickMainMenuBtn;
            }

            Singleton<SignalManager>.Instance.selectMainCityBtn.AddListener(OnSelectMainCityBtn);
            Singleton<SignalManager>.Instance.updateChestTabRedTip.AddListener(OnUpdateChestTabRedTip);
            // In Awake the TechnologyContext result is used without a null check, while OnDestroy
            // uses ?. because the context may already be gone during teardown.
            MonoSingleton<Tiny.UIFrame.UIManager>.Instance.Get<TechnologyContext>().showRedSignal
                .AddListener(OnShowRedSignal);
            Singleton<SignalManager>.Instance.playerPropertyUpdate.AddListener(OnPlayerPropertyUpdate);
            Tiny.Battle.BattleServerSignal.ServiceRedPotSignal.AddListener(OnServiceRedPotSignal);
            Singleton<SignalManager>.Instance.UpdateDevelopRedPoint.AddListener(OnUpdateDevelopRedPoint);
            Singleton<SignalManager>.Instance.updateTradeRedTip.AddListener(OnUpdateTradeRedTip);
            ExhibitionContext.showRedSignal.AddListener(OnUpdateExhibitionRedTip);
            Singleton<SignalManager>.Instance.RestoreMainCityBtn.AddListener(OnRestoreMainCityBtn);
        }

        private void Start()
        {
        }

        private void OnEnable()
        {
            UpdateRedTip();
        }

        private void Update()
        {
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Singleton<SignalManager>.Instance.selectMainCityBtn.RemoveListener(OnSelectMainCityBtn);
            Singleton<SignalManager>.Instance.updateChestTabRedTip.RemoveListener(OnUpdateChestTabRedTip);
            MonoSingleton<Tiny.UIFrame.UIManager>.Instance.Get<TechnologyContext>()
                ?.showRedSignal.RemoveListener(OnShowRedSignal);
            Singleton<SignalManager>.Instance.playerPropertyUpdate.RemoveListener(OnPlayerPropertyUpdate);
            Tiny.Battle.BattleServerSignal.ServiceRedPotSignal.RemoveListener(OnServiceRedPotSignal);
            Singleton<SignalManager>.Instance.UpdateDevelopRedPoint.RemoveListener(OnUpdateDevelopRedPoint);
            Singleton<SignalManager>.Instance.updateTradeRedTip.RemoveListener(OnUpdateTradeRedTip);
            ExhibitionContext.showRedSignal.RemoveListener(OnUpdateExhibitionRedTip);
            Singleton<SignalManager>.Instance.RestoreMainCityBtn.RemoveListener(OnRestoreMainCityBtn);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Links the model's menuBtnIndex property to this view, so code that sets it in the
            // model behaves like a click on the button of that index.
            Binder.Add<int>("menuBtnIndex", OnMenuBtnIndexPropertyValueChanged);
        }

        /// <summary>
        /// Routes a model-side change of the index through the normal click path, for example
        /// menuBtnIndex set to 3 clicks child "3".
        /// </summary>
        private void OnMenuBtnIndexPropertyValueChanged(int oldValue, int newValue)
        {
            OnClickMainMenuBtn(mainMenuGrid.transform.Find("" + newValue).gameObject);
        }

        /// <summary>
        /// Holds the button whose "Select" child is shown; it is null when no panel is selected,
        /// and it is never set to "2" while City is visible.
        /// </summary>
        private GameObject curSelectMainBtn = null;

        void OnClickMainMenuBtn(GameObject go)
        {
            Debug.Log("点击主菜单按钮 name = " + go.name);
            // Clicking the button that is already selected does nothing, so its panel is not
            // opened again.
            if (go == curSelectMainBtn)
            {
                return;
            }
            // 更新UI
            if (go.name == "2" && cityObj.activeSelf)
            {
                // Collapse branch, reached only for "2" while City is shown. Example: with "0"
                // selected, City is visible, so clicking "2" closes every panel, clears the
                // highlight and hides City. Service opens only when "2" is clicked with City
                // hidden.
                cityObj.SetActive(false);
                MonoSingleton<Tiny.UIFrame.UIManager>.Instance.Close<ChestContext>(true);
                MonoSingleton<Tiny.UIFrame.UIManager>.Instance.Close<HomeExpoContext>(true);
                MonoSingleton<Tiny.UIFrame.UIManager>.Instance.Close<BusinessContext>(true);
                MonoSingleton<Tiny.UIFrame.UIManager>.Instance.Close<ExhibitionContext>(true);
                Singleton<DevelopDataManager>.Instance.CloseView();
                if (curSelectMainBtn != null)
                {
                    this.curSelectMainBtn.transform.Find("Select").gameObject.SetActive(false);
                }

                curSelectMainBtn = null;
            }
            else
            {
                //发送点击消息, 界面管理类界面执行点击操作, 并返回是否打开成功
                int index = int.Parse(go.name);
                // The model calls back with whether the module was unlocked and opened; selection
                // state changes only inside this callback.
                BindingContext.ClickMainMenuBtn(index, (isOpen) =>
                {
                    // On success, the old highlight is turned off before the new button is stored
                    // and highlighted, so only one "Select" child is shown.
                    if (isOpen)
                    {
                        if (this.curSelectMainBtn != null)
                        {
                            this.curSelectMainBtn.transform.Find("Select").gameObject.SetActive(false);
                        }

                        curSelectMainBtn = go;
                        this.curSelectMainBtn.transform.Find("Select").gameObject.SetActive(true);

                        // City is shown after any button except "2" opens, which allows the next
                        // click on "2" to take the collapse branch.
                        if (go.name != "2")
                        {
                            cityObj.SetActive(true);
                        }
                    }
                    else
                    {
                        // On failure, such as a locked module, all highlights are cleared and City
                        // is hidden rather than keeping the previous selection.
                        OnRestoreMainCityBtn();
                    }
                });
            }
        }

        /// <summary>
        /// Runs each tip refresh; child "2" is absent here because its tip is set only by the
        /// battle service signal.
        /// </summary>
        public void UpdateRedTip()
        {
            UpdateChestRedTip();
            UpdateServeRedTip();
            UpdateDevelopRedTip();
            UpdateTradeRedTip();
            UpdateExhibitionRedTip();
        }

        public void UpdateChestRedTip()
        {
            bool showRed = false;
            // Tip "1" can show only once the technology module is unlocked; it then shows if
            // either the chest tab or the card records report something.
            if (Singleton<ModuleUnlockManager>.Instance.IsModuleUnlock(ModuleType.technology, false))
            {
                bool showRed1 = Singleton<ChestManager>.Instance.CheckChestTabRedTip();

                bool showRed2 = MonoSingleton<Tiny.UIFrame.UIManager>.Instance.Get<TechnologyContext>()
                    .GetCardInfoListRecord();
                if (showRed1 || showRed2)
                {
                    showRed = true;
                }
            }

            // Each tip refresh writes its result, true or false, so a tip also turns off when its
            // condition clears.
            mainMenuGrid.transform.Find("1/RedTip").gameObject.SetActive(showRed);
        }

        private void UpdateServeRedTip()
        {
        }

        private void UpdateDevelopRedTip()
        {
            bool showRed = false;
            if (Singleton<ModuleUnlockManager>.Instance.IsModuleUnlock(ModuleType.develop, false))
            {
                showRed = Singleton<DevelopDataManager>.Instance.HasRedPoint();
            }

            mainMenuGrid.transform.Find("0/RedTip").gameObject.SetActive(showRed);
        }

        private void UpdateTradeRedTip()
        {
            bool showRed = false;
            if (Singleton<ModuleUnlockManager>.Instance.IsModuleUnlock(ModuleType.purchase, false))
            {
                showRed = Singleton<BusinessManager>.Instance.CheckRedTip();
            }

            mainMenuGrid.transform.Find("3/RedTip").gameObject.SetActive(showRed);
        }

        private void UpdateExhibitionRedTip()
        {
            bool showRed = false;
            if (Singleton<ModuleUnlockManager>.Instance.IsModuleUnlock(ModuleType.decorationHall, false))
            {
                showRed = ContextBase<ExhibitionContext>.Instance.IsShowRed();
            }

            mainMenuGrid.transform.Find("4/RedTip").gameObject.SetActive(showRed);
        }

        private void OnSelectMainCityBtn(MainCityBtnType type)
        {
            // Converts the enum to its integer name, for example a value of 3 finds child "3", and
            // then uses the same click path as a tap.
            OnClickMainMenuBtn(mainMenuGrid.transform.Find($"{((int) type)}").gameObject);
        }

        private void OnUpdateChestTabRedTip(bool isShow)
        {
            UpdateChestRedTip();
        }

        private void OnShowRedSignal(bool isShow)
        {
            UpdateChestRedTip();
        }

        private void OnPlayerPropertyUpdate(string name)
        {
            if (name == "level")
            {
                // Only the "level" property triggers a full refresh; every tip is gated by an
                // unlock check before its manager is asked.
                UpdateRedTip();
            }
        }

        private void OnServiceRedPotSignal(bool value)
        {
            // Unlike the other tips, tip "2" takes the signal's value directly, with no unlock
            // check.
            mainMenuGrid.transform.Find("2/RedTip").gameObject.SetActive(value);
        }

        private void OnUpdateDevelopRedPoint(bool value)
        {
            UpdateDevelopRedTip();
        }

        private void OnUpdateTradeRedTip(bool value)
        {
            UpdateTradeRedTip();
        }

        private void OnUpdateExhibitionRedTip(bool value)
        {
            UpdateExhibitionRedTip();
        }

        /// <summary>
        /// Also called when the model reports that opening failed; it leaves the menu with no
        /// selection and City hidden.
        /// </summary>
        private void OnRestoreMainCityBtn()
        {
            if (curSelectMainBtn != null)
            {
                this.curSelectMainBtn.transform.Find("Select").gameObject.SetActive(false);
            }

            curSelectMainBtn = null;
            cityObj.SetActive(false);
        }

        public override void Reveal(bool immediate = true, Action action = null)
        {
            base.Reveal(immediate, action);
            // The reveal signal is sent after the base reveal runs, and Hide sends false in the
            // same order.
            HelperSignal.RevealOrHideSignal.Dispatch(true);
        }

        public override void Hide(bool immediate = true, Action action = null)
        {
            base.Hide(immediate, action);
            HelperSignal.RevealOrHideSignal.Dispatch(false);
        }
    }
}
