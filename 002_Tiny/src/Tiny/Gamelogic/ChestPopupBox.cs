/*
 * Drives a chest popup with three modes: moving a bag chest into one of three unlock slots,
 * speeding up a chest whose timer is running, and opening a finished chest. ShowBagBox or
 * ShowUnlockBox activates the panel and fills it through the matching UpdateSelf overload. That
 * overload rebuilds the reward rows, computes the buffed cooldown and sets curViewType, which
 * decides what the play button does: a free unlock request, an ad, or an open request sent through
 * ChestManager. Ad results come back through AdManager's close callback, subscribed in Awake and
 * removed in OnDestroy, and are acted on only while the panel is still active.
 */
using DG.Tweening;
using System.Collections.Generic;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class ChestPopupBox : MonoBehaviour
    {
        private GameObject bg;
        private Text title;
        private Image icon;
        private Text nameText;
        private Image timeBar;
        private Text time;
        private Text remainingTime;
        private Text remainingCount;
        public Image playBtn;
        private Text playBtnText;
        private GameObject playBtnIcon;
        private Image playBtnGrayBg;
        private GameObject rewardItemTemplate;
        private GameObject rewardList;
        public GameObject closeBtn;

        /// <summary>
        /// Reward rows cloned from rewardItemTemplate for the current chest; both UpdateSelf
        /// overloads destroy and clear them before cloning new ones, so rows never pile up across
        /// refreshes.
        /// </summary>
        private List<GameObject> rewardObjList = new List<GameObject>();
        public enum ViewType
        {
            /// <summary>
            /// 解锁宝箱
            /// </summary>
            unlockChest,
            /// <summary>
            /// 立即完成
            /// </summary>
            speedUpChest,
            /// <summary>
            /// 打开宝箱
            /// </summary>
            openChest
        }

        /// <summary>
        /// Set only by the UpdateSelf overloads and UpdateDynamic, and read by OnClickPlayBtn to
        /// choose the action.
        /// </summary>
        ViewType curViewType;
        /// <summary>
        /// Filled by the bag path and read by ReqUnlockChest; the unlock path does not reset it, so
        /// it can still hold an earlier chest.
        /// </summary>
        ProtoVO.BagBoxData curBagBoxData;
        ProtoVO.UnlockBoxData curUnlockBoxData;

        /// <summary>
        /// Ad records created once in Awake; their curShowCount and config.TimesLimit feed the
        /// "(shown/limit)" button text, and their typeId is what OnAdCloseCallback matches.
        /// </summary>
        AdData curUnlockMoreChestAdData;
        AdData curSpeedUpChestAdData;

        void Awake()
        {
            curUnlockMoreChestAdData = MonoSingleton<AdManager>.Instance.CreateAdData(4001);
            curSpeedUpChestAdData = MonoSingleton<AdManager>.Instance.CreateAdData(5001);

            // Paired with the removal in OnDestroy; without that removal the singleton would keep
            // calling back into a destroyed component.
            MonoSingleton<AdManager>.Instance.adCloseCallback += OnAdCloseCallback;

            // These paths must match the prefab hierarchy; if one is missing, Find returns null
            // and the following .gameObject or GetComponent call throws, leaving the rest of Awake
            // undone.
            bg = transform.Find("Bg").gameObject;
            title = transform.Find("Box/TitleBg/Title").GetComponent<Text>();
            icon = transform.Find("Box/Item/Icon").GetComponent<Image>();
            nameText = transform.Find("Box/Name").GetComponent<Text>();
            timeBar = transform.Find("Box/TimeBg/TimeBar").GetComponent<Image>();
            time = transform.Find("Box/TimeBg/Time").GetComponent<Text>();
            remainingTime = transform.Find("Box/RemainingTime").GetComponent<Text>();
            remainingCount = transform.Find("Box/RemainingCount").GetComponent<Text>();
            playBtn = transform.Find("Box/PlayBtn").GetComponent<Image>();
            playBtnText = transform.Find("Box/PlayBtn/Text").GetComponent<Text>();
            playBtnIcon = transform.Find("Box/PlayBtn/Image").gameObject;
            playBtnGrayBg = transform.Find("Box/PlayBtn/GrayBg").GetComponent<Image>();
            rewardItemTemplate = transform.Find("Box/RewardItemTemplate").gameObject;
            rewardList = transform.Find("Box/RewardList").gameObject;
            closeBtn = transform.Find("Box/CloseBtn").gameObject;

            // Background, close button and play button each get a click handler; the first two
            // only hide the panel.
            PointerClickListener.Get(bg).onClick = OnClickBg;
            PointerClickListener.Get(closeBtn).onClick = OnClickCloseBtn;
            PointerClickListener.Get(playBtn.gameObject).onClick = OnClickPlayBtn;
        }

        // Update is called once per frame
        void Update()
        {

        }

        private void OnDestroy()
        {
            MonoSingleton<AdManager>.Instance.adCloseCallback -= OnAdCloseCallback;
        }

        /// <summary>
        /// Every hide path ends in SetActive(false), so the close sound and the re-enabling of
        /// background and close clicks happen here in one place.
        /// </summary>
        private void OnDisable()
        {
            AudioManager.Instance.PlayEffect("ui_interfaceclose");
            DisableClick(false);
        }

        public void ShowBagBox(ProtoVO.BagBoxData bagBoxData)
        {
            gameObject.SetActive(true);
            UpdateSelf(bagBoxData);
        }

        public void ShowUnlockBox(ProtoVO.UnlockBoxData unlockBoxData)
        {
            gameObject.SetActive(true);
            UpdateSelf(unlockBoxData);
        }

        /// <summary>
        /// Bag-chest view: the full bar and total time show the cooldown the chest would need once
        /// placed in a slot.
        /// </summary>
        public void UpdateSelf(ProtoVO.BagBoxData bagBoxData)
        {
            curBagBoxData = bagBoxData;

            BoxConfig boxConfig = ConfigManager.Instance.Get<BoxConfig>(bagBoxData.boxTypeId);
            title.text = "解锁宝箱";
            icon.sprite = boxConfig.itemConfig.iconSprite;
            nameText.text = boxConfig.itemConfig.Name;
            timeBar.fillAmount = 1;
            // The buff vector gives x as flat seconds removed and y as a fraction removed; e.g.
            // CDTIme 3600, y 0.1, x 60 gives 3600 × 0.9 − 60 = 3180 seconds.
            Vector2 chestCDInfo = MonoSingleton<UIManager>.Instance.Get<TechnologyContext>().GetBuffValue(BuffTarget.Chest, BuffEffectType.CD_ADDITION);
            float totalSec = boxConfig.CDTIme * (1 - chestCDInfo.y) - (float)chestCDInfo.x;
            time.text = Tools.TimeFormat2((int)totalSec);
            foreach (GameObject goItem in rewardObjList)
            {
                Object.Destroy(goItem.gameObject);
            }
            rewardObjList.Clear();
            // Each reward entry holds an item id at index 0, parsed with int.Parse (throws on
            // non-numeric text), and a count at index 1 shown as written.
            foreach (List<string> strArray in boxConfig.rewardList)
            {
                GameObject goItem = Tools.AddChild(rewardList, rewardItemTemplate);
                // The clone's scale is reset from the template so rows match it regardless of the
                // parent's scale.
                goItem.transform.localScale = rewardItemTemplate.transform.localScale;
                goItem.SetActive(true);
                rewardObjList.Add(goItem);
                ItemConfig itemConfig = ConfigManager.Instance.Get<ItemConfig>(int.Parse(strArray[0]));
                goItem.transform.Find("Icon").GetComponent<Image>().sprite = itemConfig.iconSprite;
                goItem.transform.Find("Count").GetComponent<Text>().text = strArray[1];
            }

            // Three occupied slots shows the ad label on a grayed button, borrowing GrayBg's
            // material; no occupied slot means a free unlock with no ad icon; one or two occupied
            // slots means an extra unlock paid for by an ad.
            if (ChestManager.Instance.unlockBoxDic.Count == 3)
            {
                playBtnIcon.SetActive(true);
                playBtn.material = playBtnGrayBg.material;
                string str = string.Format("({0}/{1})", curUnlockMoreChestAdData.curShowCount, curUnlockMoreChestAdData.config.TimesLimit);
                playBtnText.text = $"再解锁一个{str}";
            }
            else if (ChestManager.Instance.unlockBoxDic.Count == 0)
            {
                playBtnIcon.SetActive(false);
                playBtn.material = null;
                playBtnText.text = "解锁";
            }
            else
            {
                playBtnIcon.SetActive(true);
                playBtn.material = null;
                string str = string.Format("({0}/{1})", curUnlockMoreChestAdData.curShowCount, curUnlockMoreChestAdData.config.TimesLimit);
                playBtnText.text = $"再解锁一个{str}";
            }

            curViewType = ViewType.unlockChest;
        }

        /// <summary>
        /// Slot-chest view: a finished timer switches to open mode, otherwise to speed-up mode.
        /// </summary>
        public void UpdateSelf(ProtoVO.UnlockBoxData unlockBoxData)
        {
            curUnlockBoxData = unlockBoxData;

            BoxConfig boxConfig = ConfigManager.Instance.Get<BoxConfig>(unlockBoxData.boxTypeId);
            title.text = "立即完成";
            icon.sprite = boxConfig.itemConfig.iconSprite;
            nameText.text = boxConfig.itemConfig.Name;
            Vector2 chestCDInfo = MonoSingleton<UIManager>.Instance.Get<TechnologyContext>().GetBuffValue(BuffTarget.Chest, BuffEffectType.CD_ADDITION);
            float totalSec = boxConfig.CDTIme * (1 - chestCDInfo.y) - (float)chestCDInfo.x;
            // Fill is remaining over total; e.g. 1590 seconds left of 3180 fills half the bar.
            timeBar.fillAmount = unlockBoxData.unlockTime / totalSec;
            // Shows the total first; in speed-up mode the UpdateDynamic call below overwrites it
            // with the remaining time.
            time.text = Tools.TimeFormat2((int)totalSec);
            playBtn.material = null;
            foreach (GameObject goItem in rewardObjList)
            {
                Object.Destroy(goItem.gameObject);
            }
            rewardObjList.Clear();
            foreach (List<string> strArray in boxConfig.rewardList)
            {
                GameObject goItem = Tools.AddChild(rewardList, rewardItemTemplate);
                goItem.transform.localScale = rewardItemTemplate.transform.localScale;
                goItem.SetActive(true);
                rewardObjList.Add(goItem);
                ItemConfig itemConfig = ConfigManager.Instance.Get<ItemConfig>(int.Parse(strArray[0]));
                goItem.transform.Find("Icon").GetComponent<Image>().sprite = itemConfig.iconSprite;
                goItem.transform.Find("Count").GetComponent<Text>().text = strArray[1];
            }

            if (unlockBoxData.unlockTime <= 0)
            {
                playBtnIcon.SetActive(false);
                playBtnText.text = "打开";
                curViewType = ViewType.openChest;
            }
            else
            {
                playBtnIcon.SetActive(true);
                string strAdShow = string.Format("({0}/{1})", curSpeedUpChestAdData.curShowCount, curSpeedUpChestAdData.config.TimesLimit);
                // The ad config's Reward string is read as a number of seconds and formatted for
                // the label.
                string strSpeedUpTime = GetSpeedUpTimeStr(int.Parse(curSpeedUpChestAdData.config.Reward));
                playBtnText.text = $"加速{strSpeedUpTime}{strAdShow}";

                curViewType = ViewType.speedUpChest;
            }

            UpdateDynamic();
        }

        /// <summary>
        /// Refreshes the bar, the remaining time and the button only while the panel is active, in
        /// speed-up mode, with slot data present; it flips to open mode once unlockTime reaches
        /// zero.
        /// </summary>
        public void UpdateDynamic()
        {
            if (gameObject.activeSelf && curViewType == ViewType.speedUpChest && curUnlockBoxData != null)
            {
                BoxConfig boxConfig = ConfigManager.Instance.Get<BoxConfig>(curUnlockBoxData.boxTypeId);
                Vector2 chestCDInfo = MonoSingleton<UIManager>.Instance.Get<TechnologyContext>().GetBuffValue(BuffTarget.Chest, BuffEffectType.CD_ADDITION);
                float totalSec = boxConfig.CDTIme * (1 - chestCDInfo.y) - (float)chestCDInfo.x;
                timeBar.fillAmount = curUnlockBoxData.unlockTime / totalSec;
                time.text = Tools.TimeFormat2(curUnlockBoxData.unlockTime);
                if (curUnlockBoxData.unlockTime <= 0)
                {
                    playBtnIcon.SetActive(false);
                    playBtnText.text = "打开";
                    curViewType = ViewType.openChest;
                }
                else
                {
                    playBtnIcon.SetActive(true);
                    string strAdShow = string.Format("({0}/{1})", curSpeedUpChestAdData.curShowCount, curSpeedUpChestAdData.config.TimesLimit);
                    string strSpeedUpTime = GetSpeedUpTimeStr(int.Parse(curSpeedUpChestAdData.config.Reward));
                    playBtnText.text = $"加速{strSpeedUpTime}{strAdShow}";
                    curViewType = ViewType.speedUpChest;
                }
            }
        }

        /// <summary>
        /// Hides the panel before searching, so it closes even when no slot is free; adTypeId 0 is
        /// what the free-unlock path passes.
        /// </summary>
        void ReqUnlockChest(int adTypeId)
        {
            gameObject.SetActive(false);
            int unlocIndex = -1;
            // Picks the lowest slot key from 1 to 3 missing in unlockBoxDic; e.g. with keys 1 and
            // 3 taken, slot 2 is chosen.
            for (int i = 1; i <= 3; i++)
            {
                if (!ChestManager.Instance.unlockBoxDic.ContainsKey(i))
                {
                    unlocIndex = i;
                    break;
                }
            }
            if (unlocIndex == -1)
            {
                PopupBoxManager.ShowFlutterPopupBox("没有解锁位置");
                return;
            }
            ChestManager.Instance.Req_C2SBoxUnlockAdd(curBagBoxData.boxId, unlocIndex, adTypeId);
        }

        /// <summary>
        /// Formats seconds into hours and minutes, minutes and seconds, or seconds; the checks are
        /// strict, so 3600 gives "60分钟" and 60 gives "60秒", while 5400 gives "1小时30分钟" and 90 gives
        /// "1分钟30秒". Leftover seconds under an hour drop out once hours are shown.
        /// </summary>
        string GetSpeedUpTimeStr(int totalSec)
        {
            string str = "";
            if (totalSec > 3600)
            {
                int hour = totalSec / 3600;
                int min = (totalSec % 3600) / 60;

                if (min == 0)
                {
                    str = string.Format("{0}小时", hour);
                }
                else
                {
                    str = string.Format("{0}小时{1}分钟", hour, min);
                }

            }
            else if (totalSec > 60)
            {
                int min = totalSec / 60;
                int second = totalSec % 60;

                if (second == 0)
                {
                    str = string.Format("{0}分钟", min);
                }
                else
                {
                    str = string.Format("{0}分钟{1}秒", min, second);
                }
            }
            else
            {
                str = string.Format("{0}秒", totalSec);
            }

            return str;
        }

        /// <summary>
        /// Only the background and close listeners are toggled; the play button stays clickable.
        /// </summary>
        public void DisableClick(bool isDisable)
        {
            bg.GetComponent<PointerClickListener>().enabled = !isDisable;
            closeBtn.GetComponent<PointerClickListener>().enabled = !isDisable;
        }

        void OnClickBg(GameObject go)
        {
            gameObject.SetActive(false);
        }

        void OnClickCloseBtn(GameObject go)
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// In unlock mode with all three slots full it shows a message and returns before the
        /// signal below; with none full and no slot occupied it unlocks for free, otherwise it
        /// starts the unlock ad.
        /// </summary>
        void OnClickPlayBtn(GameObject go)
        {
            if (curViewType == ViewType.unlockChest)
            {
                if (ChestManager.Instance.unlockBoxDic.Count == 3)
                {
                    PopupBoxManager.ShowFlutterPopupBox("宝箱解锁格子已满！");
                    return;
                }
                if (ChestManager.Instance.unlockBoxDic.Count == 0)
                {
                    ReqUnlockChest(0);
                }
                else
                {
                    MonoSingleton<AdManager>.Instance.ShowAd(curUnlockMoreChestAdData.typeId);
                }
            }
            else if (curViewType == ViewType.speedUpChest)
            {
                MonoSingleton<AdManager>.Instance.ShowAd(curSpeedUpChestAdData.typeId);
            }
            else if (curViewType == ViewType.openChest)
            {
                gameObject.SetActive(false);
                BoxConfig boxConfig = ConfigManager.Instance.Get<BoxConfig>(curUnlockBoxData.boxTypeId);
                ChestManager.Instance.Req_C2SBoxOpen(curUnlockBoxData.boxId, boxConfig.BoxType);
            }

            // Dispatched after every action that was not cut short, including when only an ad was
            // started.
            Singleton<SignalManager>.Instance.UnlockChestBtnClick.Dispatch();
        }

        /// <summary>
        /// Ignored while the panel is hidden, so an ad started here and finished after closing the
        /// panel sends no request.
        /// </summary>
        void OnAdCloseCallback(AdData data)
        {
            if (!gameObject.activeSelf)
                return;

            if (data.typeId == curUnlockMoreChestAdData.typeId)
            {
                // The unlock ad's typeId goes along with the slot request; ReqUnlockChest also
                // hides the panel.
                ReqUnlockChest(curUnlockMoreChestAdData.typeId);
            }
            else if (data.typeId == curSpeedUpChestAdData.typeId)
            {
                // Hidden before the speed-up request for the chest in curUnlockBoxData.
                gameObject.SetActive(false);

                ChestManager.Instance.Req_C2SBoxUnlockSpeedUp(curUnlockBoxData.boxId, curSpeedUpChestAdData.typeId);
            }
        }
    }
}
