/*
 * Shows a list of reward items with two buttons. A change to the bound "showValue" list runs
 * UpdateView, which rebuilds one clone of the hidden item template per item, sorted by item id,
 * and hides the ad button. Dispatching onClickAdSignal then runs SetAdvertisement, which arms the
 * ad button with an ad type and a completion action. That call must come after UpdateView, because
 * UpdateView hides the button again. The confirm button runs getRewardAction once, the ad button
 * asks AdManager to show the ad, and AdManager's close callback reports back through
 * OnAdPlayComplete. Both buttons hide the view and start gold or experience fly effects from the
 * matching item clones.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using ProtoVO;
using strange.extensions.signal.impl;
using Tiny.Config;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.UI;
using GameObjectExtensions = Tiny.Utility.GameObjectExtensions;
using Object = UnityEngine.Object;

namespace Tiny.Gamelogic
{
    public class RewardPopupView: UnityGuiView<RewardPopupModel>
    {
        protected override void Awake()
        {
            base.Awake();
        }

        public override void OnInjectComplete(List<object> components)
        {
            base.OnInjectComplete(components);
            // The template stays hidden and only its clones are shown.
            itemCache.SetActive(false);
            adSureBtn.gameObject.SetActive(false);
            // Item positions are taken by index from itemList. The indexes line up with curItems
            // because UpdateView sorts that same list before building the clones.
            adSureBtn.onClick += (go) =>
            {
                Debug.LogWarning("播放广告=》" + adTypeId);
                AdManager.Instance.ShowAd(adTypeId);
                adSureBtn.gameObject.SetActive(false);
                Hide(true);
                
                if (curItems != null)
                {
                    for (int i = 0; i < curItems.Count; i++)
                    {
                        ShowItemInfo item = curItems[i];
                        if (item.itemConfigId.Equals(98000))
                        {
                            EffectManager.Instance.GoldFly(itemList[i].transform.position);
                        }

                        if (item.itemConfigId.Equals(97000))
                        {
                            EffectManager.Instance.ExpFly(itemList[i].transform.position);
                        }
                    }
                }
            };


            // getRewardAction is cleared right after it runs, so a second tap or a later show
            // cannot run it again.
            sureBtn.onClick += (go) =>
            {
                getRewardAction?.Invoke();
                getRewardAction = null;
                adSureBtn.gameObject.SetActive(false);
                Hide(true);
                
                
                if (curItems != null)
                {
                    for (int i = 0; i < curItems.Count; i++)
                    {
                        ShowItemInfo item = curItems[i];
                        // Here the clone is looked up by id in itemDic, so an id with no clone is
                        // skipped.
                        if (item.itemConfigId.Equals(98000) && itemDic.ContainsKey(item.itemConfigId))
                        {
                            EffectManager.Instance.GoldFly(itemDic[item.itemConfigId].transform.position);
                        }

                        if (item.itemConfigId.Equals(97000) && itemDic.ContainsKey(item.itemConfigId))
                        {
                            EffectManager.Instance.ExpFly(itemDic[item.itemConfigId].transform.position);
                        }
                    }
                }
            };
            // This subscribes to an event on a singleton. OnDestroy unsubscribes so the singleton
            // never calls into a destroyed view.
            AdManager.Instance.adCloseCallback += OnAdPlayComplete;
            onClickAdSignal.AddListener(SetAdvertisement);
            // Stores each button's own sprite before UpdateView and SetAdvertisement start
            // swapping them.
            sureSprite = sureBtn.GetComponent<Image>().sprite;
            adSprite = adSureBtn.GetComponent<Image>().sprite;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            Binder.Add<List<ShowItemInfo>>("showValue", UpdateView);
        }

        /// <summary>
        /// Puts both buttons' own sprites back, undoing the swap that UpdateView made on the
        /// confirm button.
        /// </summary>
        public void SetAdvertisement(int typeId, Action<int> onAdEndtion)
        {
            adTypeId = typeId;
            adCompleteAction = onAdEndtion;
            adSureBtn.gameObject.SetActive(true);
            sureBtn.GetComponent<Image>().sprite = sureSprite;
            adSureBtn.GetComponent<Image>().sprite = adSprite;
        }


        void OnAdPlayComplete(AdData data)
        {
            Debug.LogWarning("广告播放结束 =》" + data.typeId);
            // The close callback fires for any ad, so only the ad type armed here triggers
            // adCompleteAction.
            if (data.typeId == adTypeId)
            {
                adCompleteAction?.Invoke(data.typeId);
            }
        }


        public void UpdateView(List<ShowItemInfo> oldItems, List<ShowItemInfo> newItems)
        {
            Debug.LogWarning("获得物品展示 count=" + newItems.Count);
            curItems = newItems;
            // Until an ad is armed, the confirm button shows the ad button's sprite.
            // SetAdvertisement puts the confirm sprite back.
            sureBtn.GetComponent<Image>().sprite = adSprite;
            adSureBtn.gameObject.SetActive(false);

            AudioManager.Instance.PlayEffect("technology_openbox");
            // Old clones are destroyed and both lookups cleared, so no items from the previous
            // reward linger.
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObjectExtensions.DestroySelf(itemList[i]);
            }

            itemList.Clear();
            itemDic.Clear();
            // curItems and newItems refer to one list, so this sorts both. For example, ids 98000,
            // 1001 and 97000 become 1001, 97000 and 98000.
            curItems.Sort((ShowItemInfo x, ShowItemInfo y) => { return x.itemConfigId.CompareTo(y.itemConfigId); });
            for (int i = 0; i < newItems.Count; i++)
            {
                ShowItemInfo itemInfo = newItems[i];
                GameObject obj = GameObject.Instantiate(itemCache, itemRoot);
                obj.SetActive(true);
                ItemConfig itemCfg = ConfigManager.Instance.Get<ItemConfig>(itemInfo.itemConfigId);
                Debug.LogFormat("获得物品 TypeId = {0}, 数量 = {1}, 名字 = {2}， Icon = {3}", itemInfo.itemConfigId,
                    itemInfo.count, itemCfg.Name, itemCfg.Icon);
                obj.transform.Find("Icon").GetComponent<Image>().sprite = itemCfg.iconSprite;
                obj.transform.Find("Num").GetComponent<Text>().text = Tools.MoneyChange(itemInfo.count);
                itemList.Add(obj);
                // A repeated id overwrites its entry, so itemDic keeps the last clone built for
                // that id.
                itemDic[itemInfo.itemConfigId] = obj;
            }
        }

        private int adTypeId;
        private Action<int> adCompleteAction;
        /// <summary>
        /// Runs once on the confirm tap. It is cleared on disable and on destroy so it cannot carry
        /// over into a later show.
        /// </summary>
        public Action getRewardAction;
        private List<GameObject> itemList = new List<GameObject>();

        [UIPath("ItemList")] public Transform itemRoot;
        [UIPath("ItemList/Item")] public GameObject itemCache;
        [UIPath("BtnList/SureBtn")] public PointerClickListener sureBtn;
        [UIPath("BtnList/AdSureBtn")] public PointerClickListener adSureBtn;
        [UIPath("FX_Rainbow")] public GameObject effect;
        public Signal<int, Action<int>> onClickAdSignal = new Signal<int, Action<int>>();
        private Dictionary<int, GameObject> itemDic = new Dictionary<int, GameObject>();


        private Sprite sureSprite;
        private Sprite adSprite;
        private List<ShowItemInfo> curItems;

        void OnEnable()
        {
             // Turning the effect off and then on restarts it each time the view is enabled.
             effect.SetActive(false);
             effect.SetActive(true);
        }

        void OnDisable()
        {
            getRewardAction = null;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            
            onClickAdSignal.RemoveListener(SetAdvertisement);
            
            AdManager.Instance.adCloseCallback -= OnAdPlayComplete;
            getRewardAction = null;
        }
    }
}
