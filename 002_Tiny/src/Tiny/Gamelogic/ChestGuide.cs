/*
 * Runs a chained tutorial that walks the player through opening a chest and then upgrading a card,
 * as guide ids 30001 to 30009. Each id starts a coroutine on the AppController instance. The
 * coroutine subscribes to the signal that ends its step, finds a UI target, and asks GuideManager
 * to show a hollowed highlight with a finger pointer on it. When that signal fires, the matching
 * handler unsubscribes itself and calls Guide with the next id, so the steps advance strictly in
 * order. Steps 30002 to 30006 jump to the next id when their target cannot be found. The last
 * click restores scrolling, switches the guide off and calls Destroy.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using ProtoVO;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class ChestGuide : Singleton<ChestGuide>
    {
        /// <summary>
        /// Set only at the end of step 30008, so OnClickCardOne advances only once that step's
        /// highlight is on screen.
        /// </summary>
        bool isClickCardOne;
        /// <summary>
        /// Set only at the end of step 30009, so OnClickOver ends the guide only once the final
        /// highlight is shown.
        /// </summary>
        bool isOver;

        /// <summary>
        /// Removes the listeners that the steps subscribe, whether or not their handlers already
        /// removed them. It is called from OnClickOver, after that handler has removed itself from
        /// clickEvent.
        /// </summary>
        public void Destroy()
        {
            Singleton<SignalManager>.Instance.MainMenuBtnClick.RemoveListener(OnMainMenuBtnClick);
            Singleton<SignalManager>.Instance.ChestBtnClick.RemoveListener(OnChestBtnClick);
            Singleton<SignalManager>.Instance.UnlockChestSuccess.RemoveListener(OnUnlockChestSuccess);
            Singleton<SignalManager>.Instance.OpenChestSuccess.RemoveListener(OnOpenChestSuccess);
            Singleton<SignalManager>.Instance.GetCardBtnClick.RemoveListener(OnGetCardBtnClick);
            Singleton<SignalManager>.Instance.ChestTabBtnClick.RemoveListener(OnChestTabBtnClick);
            TechnologyContext.clickLevelBtnSignal.RemoveListener(OnClickCardLevelBtn);
            MonoSingleton<UIManager>.Instance.clickEvent.RemoveListener(OnClickCardOne);
        }

        /// <summary>
        /// Maps a guide id to its step coroutine and runs it on the AppController instance. Any id
        /// outside 30001 to 30009 is ignored.
        /// </summary>
        public void Guide(int guideId)
        {
            switch (guideId)
            {
                case 30001:
                    MonoSingleton<AppController>.Instance.StartCoroutine(StepThree_30001());
                    break;
                case 30002:
                    MonoSingleton<AppController>.Instance.StartCoroutine(StepThree_30002());
                    break;
                case 30003:
                    MonoSingleton<AppController>.Instance.StartCoroutine(StepThree_30003());
                    break;
                case 30004:
                    MonoSingleton<AppController>.Instance.StartCoroutine(StepThree_30004());
                    break;
                case 30005:
                    MonoSingleton<AppController>.Instance.StartCoroutine(StepThree_30005());
                    break;
                case 30006:
                    MonoSingleton<AppController>.Instance.StartCoroutine(StepThree_30006());
                    break;
                case 30007:
                    MonoSingleton<AppController>.Instance.StartCoroutine(StepThree_30007());
                    break;
                case 30008:
                    MonoSingleton<AppController>.Instance.StartCoroutine(StepThree_30008());
                    break;
                case 30009:
                    MonoSingleton<AppController>.Instance.StartCoroutine(StepThree_30009());
                    break;
            }
        }

        /// <summary>
        /// The listener is added before the highlight is shown, so the first main-menu click after
        /// this point moves the guide to 30002. The target is the child named "1" of the main menu
        /// grid. The finger sits 40 units above it and points down.
        /// </summary>
        IEnumerator StepThree_30001()
        {
            Debug.Log("开始引导步骤" + 30001);
            Singleton<SignalManager>.Instance.MainMenuBtnClick.AddListener(OnMainMenuBtnClick);
            GuideTipData guideTipData = new GuideTipData();
            var mainMenuPanel = ContextBase<MainCityTopContext>.Instance.GetView<MainCityTopView>().mainMenuGrid.transform;
            var chestBtn = mainMenuPanel.Find("1");
            guideTipData.tarPos = guideTipData.ToUIPos(chestBtn.position);
            guideTipData.hollowedArea = new Vector2(140f, 120f);
            guideTipData.finger = true;
            guideTipData.fingerPos = guideTipData.ToUIPos(chestBtn.position) + new Vector2(0, 40);
            guideTipData.fingerDir = FingerDir.down;
            Singleton<GuideManager>.Instance.ShowGuide(30001, guideTipData);
            yield return null;
        }

        IEnumerator StepThree_30002()
        {
            Debug.Log("开始引导步骤" + 30002);
            Singleton<SignalManager>.Instance.ChestBtnClick.AddListener(OnChestBtnClick);
            // The chest view is only looked up half a second after the step starts.
            yield return new WaitForSeconds(0.5f);
            var chestView = ContextBase<ChestContext>.Instance.GetView<ChestView>();
            GameObject iconImg = null;
            if (chestView != null)
            {
                var dic = chestView.bagChestObjDic;
                if (dic.Count > 0)
                {
                    // Takes the first value in bagChestObjDic's enumeration order and highlights
                    // its "Icon" child.
                    var list = new List<GameObject>(dic.Values);
                    iconImg = list[0];
                    iconImg = iconImg.transform.Find("Icon").gameObject;

                }
            }
            if (iconImg != null)
            {
                GuideTipData guideTipData = new GuideTipData();
                guideTipData.tarPos = guideTipData.ToUIPos(iconImg.transform.position);
                guideTipData.hollowedArea = new Vector2(160f, 160f);
                guideTipData.finger = true;
                guideTipData.fingerPos = guideTipData.ToUIPos(iconImg.transform.position) + new Vector2(0, 70);
                guideTipData.fingerDir = FingerDir.down;
                Singleton<GuideManager>.Instance.ShowGuide(30002, guideTipData);
            }
            else
            {
                // With no chest view or no chest in the bag, the guide goes straight on to the
                // unlock step.
                Debug.Log("数据不存在，跳到下一步" + 30003);
                Guide(30003);
            }

            yield return null;
        }

        IEnumerator StepThree_30003()
        {
            Debug.Log("开始引导步骤" + 30003);
            Singleton<SignalManager>.Instance.UnlockChestSuccess.AddListener(OnUnlockChestSuccess);
            yield return new WaitForSeconds(0.02f);
            var chestView = ContextBase<ChestContext>.Instance.GetView<ChestView>();
            GameObject btn = null;
            // The step needs the chest popup's play button; without it, the guide moves on to
            // 30004.
            if (chestView != null && chestView.chestPopupBox.playBtn != null)
            {
                btn = chestView.chestPopupBox.playBtn.gameObject;
            }
            if (btn != null)
            {
                // Clicks on the popup are disabled while the guide is shown. The 582 by 538 hole
                // covers the whole popup, and the finger sits 80 right and 20 down from the play
                // button, pointing toward it.
                chestView.chestPopupBox.DisableClick(true);
                GuideTipData guideTipData = new GuideTipData();
                guideTipData.tarPos = guideTipData.ToUIPos(chestView.chestPopupBox.transform.position);
                guideTipData.hollowedArea = new Vector2(582f, 538f);
                guideTipData.finger = true;
                guideTipData.fingerPos = guideTipData.ToUIPos(btn.transform.position) + new Vector2(80, -20);
                guideTipData.fingerDir = FingerDir.norLeft;
                Singleton<GuideManager>.Instance.ShowGuide(30003, guideTipData);
            }
            else
            {
                Debug.Log("数据不存在，跳到下一步" + 30004);
                Guide(30004);
            }


            yield return null;
        }

        /// <summary>
        /// A single cached instance is yielded every frame by the unlock-wait loop in step 30004,
        /// instead of allocating a new one each frame.
        /// </summary>
        WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
        IEnumerator StepThree_30004()
        {
            Debug.Log("开始引导步骤" + 30004);
            Singleton<SignalManager>.Instance.OpenChestSuccess.AddListener(OnOpenChestSuccess);
            yield return new WaitForSeconds(0.1f);
            var chestView = ContextBase<ChestContext>.Instance.GetView<ChestView>();
            GameObject obj = null;
            UnlockBoxData boxData = null;
            int idx = 0;
            if (chestView != null)
            {
                // The key is the first open-chest object's name parsed as an int, plus one. For
                // example, an object named "0" looks up key 1 in unlockBoxDic. With no chest view,
                // idx stays 0.
                idx = int.Parse(chestView.openChestObjList[0].name) + 1;
            }
            if (ChestManager.Instance.unlockBoxDic.ContainsKey(idx))
            {
                boxData = ChestManager.Instance.unlockBoxDic[idx];
                obj = chestView.openChestObjList[0];
            }
            if (obj != null)
            {
                GuideTipData guideTipData = new GuideTipData();
                guideTipData.tarPos = guideTipData.ToUIPos(obj.transform.position);
                guideTipData.hollowedArea = new Vector2(213f, 257f);
                guideTipData.finger = true;
                guideTipData.fingerPos = guideTipData.ToUIPos(obj.transform.position) + new Vector2(80, -90);
                guideTipData.fingerDir = FingerDir.norLeft;
                Singleton<GuideManager>.Instance.ShowGuide(30004, guideTipData);

                // While the highlighted box still has unlockTime above zero, its click listener is
                // disabled. The loop below checks the same boxData object at the end of every
                // frame and re-enables clicking once unlockTime reaches zero or less.
                if (boxData != null && boxData.unlockTime > 0)
                {
                    obj.GetComponent<PointerClickListener>().enabled = false;
                }
                while (boxData != null)
                {
                    if (boxData.unlockTime <= 0)
                    {
                        obj.GetComponent<PointerClickListener>().enabled = true;
                        break;
                    }
                    yield return waitForEndOfFrame;
                }
            }
            else
            {
                Debug.Log("数据不存在，跳到下一步" + 30005);
                Guide(30005);
            }

            yield return null;
        }

        IEnumerator StepThree_30005()
        {
            Debug.Log("开始引导步骤" + 30005);
            Singleton<SignalManager>.Instance.GetCardBtnClick.AddListener(OnGetCardBtnClick);
            yield return new WaitForSeconds(0.2f);
            var chestView = ContextBase<ChestContext>.Instance.GetView<ChestView>();
            GameObject btn = null;
            // The card popup must exist and be active; otherwise the guide skips to the tab step.
            if (chestView != null && chestView.chestCardPopupBox != null && chestView.chestCardPopupBox.gameObject.activeSelf)
            {
                btn = chestView.chestCardPopupBox.confirmBtn.gameObject;
            }
            if (btn != null)
            {
                // As in step 30003, popup clicks are disabled. The 700 by 850 hole covers the
                // popup, with the finger offset from its confirm button.
                chestView.chestCardPopupBox.DisableClick(true);
                GuideTipData guideTipData = new GuideTipData();
                guideTipData.tarPos = guideTipData.ToUIPos(chestView.chestCardPopupBox.transform.position);
                guideTipData.hollowedArea = new Vector2(700f, 850f);
                guideTipData.finger = true;
                guideTipData.fingerPos = guideTipData.ToUIPos(btn.transform.position) + new Vector2(80, -20);
                guideTipData.fingerDir = FingerDir.norLeft;
                Singleton<GuideManager>.Instance.ShowGuide(30005, guideTipData);
            }
            else
            {
                Debug.Log("数据不存在，跳到下一步" + 30006);
                Guide(30006);
            }


            yield return null;
        }

        IEnumerator StepThree_30006()
        {
            Debug.Log("开始引导步骤" + 30006);
            Singleton<SignalManager>.Instance.ChestTabBtnClick.AddListener(OnChestTabBtnClick);
            yield return new WaitForSeconds(0.02f);
            var chestView = ContextBase<ChestContext>.Instance.GetView<ChestView>();
            GameObject btn = null;
            if (chestView != null)
            {
                // Targets the tab button whose child name is "2" under TabBtns.
                btn = chestView.TabBtns.transform.Find("2").gameObject;
            }
            if (btn != null)
            {
                GuideTipData guideTipData = new GuideTipData();
                guideTipData.tarPos = guideTipData.ToUIPos(btn.transform.position);
                guideTipData.hollowedArea = new Vector2(310f, 100f);
                guideTipData.finger = true;
                guideTipData.fingerPos = guideTipData.ToUIPos(btn.transform.position) + new Vector2(100, -30);
                guideTipData.fingerDir = FingerDir.norLeft;
                Singleton<GuideManager>.Instance.ShowGuide(30006, guideTipData);
            }
            else
            {
                Debug.Log("数据不存在，跳到下一步" + 30007);
                Guide(30007);
            }


            yield return null;
        }

        /// <summary>
        /// Shows a mask and polls view.isInit once per frame until the technology view is ready,
        /// then hides the mask. The Per field of guide config 30007 is parsed as the technology
        /// item id; that item's card list is activated and the scroll view is tweened so the item
        /// is in view.
        /// </summary>
        IEnumerator StepThree_30007()
        {
            Debug.Log("开始引导步骤" + 30007);
            TechnologyContext.clickLevelBtnSignal.AddListener(OnClickCardLevelBtn);
            yield return new WaitForSeconds(0.1f);
            var view = ContextBase<TechnologyContext>.Instance.GetView<TechnologyView>();
            MonoSingleton<UIManager>.Instance.ShowMask();
            while (true)
            {
                if (view.isInit)
                {
                    break;
                }
                yield return 1;
            }
            MonoSingleton<UIManager>.Instance.HideMask();
            var configItem = ConfigManager.Instance.Get<GuideConfig>(30007);
            var itemUI = view.GetTechnologyItem(int.Parse(configItem.Per));
            view.ActiveCardList(itemUI.cardConfig.Type);
            yield return new WaitForSeconds(0.5f);
            Vector2 destination = UIUtil.GetScrollRectFocusOnRTHV(view.scroll, new Vector2(0, 0.5f),
                itemUI.obj.GetComponent<RectTransform>(), new Vector2(0.5f, 0.5f));
            // Only the vertical component of the computed destination is used, tweened over 0.1
            // seconds. The following 0.2-second wait outlasts that tween, so the item's position
            // read for the highlight is where scrolling ends.
            view.scroll.DOVerticalNormalizedPos(destination.y, 0.1f);

            yield return new WaitForSeconds(0.2f);
            // Scrolling stays off through steps 30008 and 30009 so the highlighted item cannot
            // move away; OnClickOver turns it back on.
            view.scroll.enabled = false;
            GuideTipData guideTipData = new GuideTipData();
            guideTipData.tarPos = guideTipData.ToUIPos(itemUI.obj.transform.position);
            guideTipData.hollowedArea = new Vector2(230f, 320f);
            guideTipData.finger = true;
            guideTipData.fingerPos = guideTipData.ToUIPos(itemUI.levelBtn.transform.position) + new Vector2(50, 0);
            guideTipData.fingerDir = FingerDir.norLeft;
            Singleton<GuideManager>.Instance.ShowGuide(30007, guideTipData);

            yield return null;
        }

        /// <summary>
        /// Highlights the "Info" child under the front of the item named by config 30008's Per.
        /// This step has no completion signal: the next click that UIManager reports through
        /// clickEvent, anywhere, advances to 30009.
        /// </summary>
        IEnumerator StepThree_30008()
        {
            Debug.Log("开始引导步骤" + 30008);
            var view = ContextBase<TechnologyContext>.Instance.GetView<TechnologyView>();
            var configItem = ConfigManager.Instance.Get<GuideConfig>(30008);
            var levelTrans = view.GetTechnologyItem(int.Parse(configItem.Per)).front.transform.Find("Info");
            view.scroll.enabled = false;
            GuideTipData guideTipData = new GuideTipData();
            guideTipData.tarPos = guideTipData.ToUIPos(levelTrans.position);
            guideTipData.hollowedArea = new Vector2(220f, 50f);
            guideTipData.finger = true;
            guideTipData.fingerPos = guideTipData.ToUIPos(levelTrans.position) + new Vector2(0, -15);
            guideTipData.fingerDir = FingerDir.norLeft;
            Singleton<GuideManager>.Instance.ShowGuide(30008, guideTipData);
            MonoSingleton<UIManager>.Instance.clickEvent.AddListener(OnClickCardOne);
            isClickCardOne = true;
            yield return null;
        }

        /// <summary>
        /// This is the only step that sets clickable on its tip data. Like 30008, it ends on the
        /// next clickEvent rather than on a specific button's signal.
        /// </summary>
        IEnumerator StepThree_30009()
        {
            Debug.Log("开始引导步骤" + 30009);
            var view = ContextBase<TechnologyContext>.Instance.GetView<TechnologyView>();
            var btn = view.cardMasterBtn.transform;
            GuideTipData guideTipData = new GuideTipData();
            guideTipData.tarPos = guideTipData.ToUIPos(btn.position);
            guideTipData.hollowedArea = new Vector2(170f, 65f);
            guideTipData.clickable = true;
            guideTipData.finger = true;
            guideTipData.fingerPos = guideTipData.ToUIPos(btn.position) + new Vector2(20, 15);
            guideTipData.fingerDir = FingerDir.down;
            Singleton<GuideManager>.Instance.ShowGuide(30009, guideTipData);
            MonoSingleton<UIManager>.Instance.clickEvent.AddListener(OnClickOver);
            isOver = true;
            yield return null;
        }

        /// <summary>
        /// Each step handler removes itself before calling Guide, so a repeated signal cannot start
        /// the next step twice.
        /// </summary>
        void OnMainMenuBtnClick(int index)
        {
            Singleton<SignalManager>.Instance.MainMenuBtnClick.RemoveListener(OnMainMenuBtnClick);
            Guide(30002);
        }

        void OnChestBtnClick()
        {
            Singleton<SignalManager>.Instance.ChestBtnClick.RemoveListener(OnChestBtnClick);
            Guide(30003);
        }

        void OnUnlockChestSuccess()
        {
            Singleton<SignalManager>.Instance.UnlockChestSuccess.RemoveListener(OnUnlockChestSuccess);
            Guide(30004);
        }

        void OnOpenChestSuccess()
        {
            Singleton<SignalManager>.Instance.OpenChestSuccess.RemoveListener(OnOpenChestSuccess);
            Guide(30005);
        }

        void OnGetCardBtnClick()
        {
            Singleton<SignalManager>.Instance.GetCardBtnClick.RemoveListener(OnGetCardBtnClick);
            Guide(30006);
        }

        void OnChestTabBtnClick()
        {
            Singleton<SignalManager>.Instance.ChestTabBtnClick.RemoveListener(OnChestTabBtnClick);
            Guide(30007);
        }

        void OnClickCardLevelBtn(int cardId)
        {
            TechnologyContext.clickLevelBtnSignal.RemoveListener(OnClickCardLevelBtn);
            Guide(30008);
        }

        /// <summary>
        /// The isClickUI argument is ignored; any reported click advances once the flag is set.
        /// </summary>
        void OnClickCardOne(bool isClickUI)
        {
            if (isClickCardOne)
            {
                MonoSingleton<UIManager>.Instance.clickEvent.RemoveListener(OnClickCardOne);
                Guide(30009);
            }
        }

        /// <summary>
        /// Removes its own listener, re-enables the scroll that steps 30007 and 30008 disabled,
        /// switches both the guide and its view off, and then unsubscribes everything else through
        /// Destroy.
        /// </summary>
        void OnClickOver(bool isClickUI)
        {
            if (isOver)
            {
                MonoSingleton<UIManager>.Instance.clickEvent.RemoveListener(OnClickOver);
                var view = ContextBase<TechnologyContext>.Instance.GetView<TechnologyView>();
                view.scroll.enabled = true;
                Singleton<GuideManager>.Instance.SwitchGuide(false);
                Singleton<GuideManager>.Instance.SwitchGuideView(false);
                Destroy();
            }
        }
    }
}
