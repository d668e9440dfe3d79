/*
 * Serves as the binding context for MainCityTopView. ClickMainMenuBtn closes the other main
 * panels, checks unlock state for the chosen index, opens that panel, then broadcasts the click
 * and reports success through a callback. The tenant and house signals set menuBtnIndex to 3,
 * which the view turns into a click on button 3, and then open TenantContext on a given tab.
 * Signal listeners are added in OnInitialize and removed in OnDestory.
 */
using System;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class MainCityViewTopModel : ViewModelBase
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            Singleton<SignalManager>.Instance.clickTenantBtn.AddListener(OnClickTenantBtn);
            Singleton<SignalManager>.Instance.clickHouseBtn.AddListener(OnClickHouseBtn);
        }

        public override void OnDestory()
        {
            base.OnDestory();
            Singleton<SignalManager>.Instance.clickTenantBtn.RemoveListener(OnClickTenantBtn);
            Singleton<SignalManager>.Instance.clickHouseBtn.RemoveListener(OnClickHouseBtn);
        }

        // 类型 0发展 1卡牌 2服务 3采购 4展厅
        public void ClickMainMenuBtn(int index, Action<bool> action)
        {
            // isOpen stays false for a locked module or an index outside 0 to 4, so the view
            // resets its selection in those cases.
            bool isOpen = false;
            if (index == 0)
            {
                Debug.Log("点击发展");
                MonoSingleton<UIManager>.Instance.Close<ChestContext>(true);
                MonoSingleton<UIManager>.Instance.Close<BusinessContext>(true);
                MonoSingleton<UIManager>.Instance.Close<ExhibitionContext>(true);
                // Each branch closes the panels of the other indices but not its own, then opens
                // its own panel only if IsModuleUnlock returns true, with true as its second
                // argument.
                if (Singleton<ModuleUnlockManager>.Instance.IsModuleUnlock(ModuleType.develop, true))
                {
                    isOpen = true;
                    Singleton<DevelopDataManager>.Instance.OpenViewFromMainUI();
                }
            }
            else if (index == 1)
            {
                Debug.Log("点击卡牌");
                MonoSingleton<UIManager>.Instance.Close<BusinessContext>(true);
                MonoSingleton<UIManager>.Instance.Close<ExhibitionContext>(true);
                Singleton<DevelopDataManager>.Instance.CloseView();
                if (Singleton<ModuleUnlockManager>.Instance.IsModuleUnlock(ModuleType.technology, true))
                {
                    isOpen = true;
                    MonoSingleton<UIManager>.Instance.Open<ChestContext>().GetView<ChestView>().Reveal();
                }
            }
            else if (index == 2)
            {
                Debug.Log("点击消费");
                MonoSingleton<UIManager>.Instance.Close<ChestContext>(true);
                MonoSingleton<UIManager>.Instance.Close<BusinessContext>(true);
                MonoSingleton<UIManager>.Instance.Close<ExhibitionContext>(true);
                Singleton<DevelopDataManager>.Instance.CloseView();
                if (Singleton<ModuleUnlockManager>.Instance.IsModuleUnlock(ModuleType.serve, true))
                {
                    isOpen = true;
                    // The service panel is opened through the ILRuntime app domain by calling
                    // InitView on HotFix_Project.MainEntrance with the view name and true, not
                    // through UIManager.
                    Singleton<ILRuntimeManager>.Instance.appdomain.Invoke("HotFix_Project.MainEntrance", "InitView",
                        null, new object[] {"ServiceView", true});
                }
            }
            else if (index == 3)
            {
                Debug.Log("点击采购");
                MonoSingleton<UIManager>.Instance.Close<ChestContext>(true);
                MonoSingleton<UIManager>.Instance.Close<ExhibitionContext>(true);
                Singleton<DevelopDataManager>.Instance.CloseView();
                if (Singleton<ModuleUnlockManager>.Instance.IsModuleUnlock(ModuleType.purchase, true))
                {
                    isOpen = true;
                    MonoSingleton<UIManager>.Instance.Open<BusinessContext>().GetView<BusinessView>().Reveal();
                }
            }
            else if (index == 4)
            {
                Debug.Log("点击展厅");
                MonoSingleton<UIManager>.Instance.Close<ChestContext>(true);
                MonoSingleton<UIManager>.Instance.Close<BusinessContext>(true);
                Singleton<DevelopDataManager>.Instance.CloseView();
                if (Singleton<ModuleUnlockManager>.Instance.IsModuleUnlock(ModuleType.decorationHall, true))
                {
                    isOpen = true;
                    ContextBase<ExhibitionContext>.Instance.OpenView<ExhibitionView>(true);
                }
            }

            // MainMenuBtnClick is sent for every index, including locked and out-of-range ones,
            // before the callback runs; action may be null.
            Singleton<SignalManager>.Instance.MainMenuBtnClick.Dispatch(index);
            action?.Invoke(isOpen);
        }

        private void OnClickTenantBtn()
        {
            // Setting the index first selects button 3 in the view, which opens the purchase
            // panel, and then TenantContext opens on tab 0; the house button does the same with
            // tab 1.
            menuBtnIndex.SetValue(3);
            MonoSingleton<UIManager>.Instance.Open<TenantContext>()
                .OpenTab(0);
        }

        private void OnClickHouseBtn()
        {
            menuBtnIndex.SetValue(3);
            MonoSingleton<UIManager>.Instance.Open<TenantContext>()
                .OpenTab(1);
        }

        /// <summary>
        /// The view binds to this property by the name "menuBtnIndex", so renaming it breaks that
        /// binding.
        /// </summary>
        public readonly BindableProperty<int> menuBtnIndex = new BindableProperty<int>();
    }
}
