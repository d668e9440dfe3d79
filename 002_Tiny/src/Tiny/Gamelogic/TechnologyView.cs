/*
 * Shows the technology cards of one category at a time (1 food and clothing, 2 entertainment, 3
 * common) in a scroll list. Tab buttons switch categories, the tab labels show level totals, and
 * each category has a red dot. OnInjectComplete groups and sorts the card configs once;
 * ActiveCardList then runs a coroutine that reuses pooled TechnologyItem objects for the chosen
 * category and instantiates any shortfall, one per frame. Server changes arrive through the
 * updateTechnology binding and the UpdateView overloads, which refresh only items already on
 * screen. A screen click flips open cards back, and the card master button opens the tip window.
 */
using System;
using System.Collections;
using UnityEngine;
using Tiny.UIFrame;
using Tiny.Config;
using UnityEngine.UI;
using Tiny.Gamelogic;
using System.Collections.Generic;
using Tiny.Utility;
using UnityEngine.EventSystems;
using ProtoVO;

namespace Tiny.Gamelogic
{

    /// <summary>
    /// TechnologyView
    /// 科技界面
    /// </summary>
    public class TechnologyView : UnityGuiView<TechnologyModel>
    {
        /// <summary>
        /// Taken from foodBtn's initial sprite and from grayImage in OnInjectComplete, then swapped
        /// onto the tab buttons to mark the selected one.
        /// </summary>
        private Sprite activeSprite;
        private Sprite disActiveSprite;

        /// <summary>
        /// 科技view控件
        /// </summary>
        [UIPath("Scroll")]
        public ScrollRect scroll;
        [UIPath("Scroll/Viewport/Content")]
        public RectTransform itemRoot;
        
        /// <summary>
        /// Template cloned for every card item; it is hidden at injection so only its clones show.
        /// </summary>
        [UIPath("Scroll/Viewport/Content/Item")]
        public GameObject itemCache;
        [UIPath("Scroll/Viewport/Content/ItemBlue")]
        public GameObject itemBlue;
        [UIPath("Scroll/Viewport/Content/ItemPurple")]
        public GameObject itemPurple;

        [UIPath("Scroll/Viewport/Content/ItemGreen")]
        public GameObject itemGreen;

        /// <summary>
        /// Hidden whenever the context holds no cards; see Update.
        /// </summary>
        [UIPath("Buttom/CardMasterBtn")]
        public UIEventListener cardMasterBtn;


        /// <summary>
        /// Only its sprite is used, as the look of an unselected tab.
        /// </summary>
        [UIPath("Buttom/Group/Image")]
        public Image grayImage;

        [UIPath("Buttom/Group/FoodBtn")]
        public UIEventListener foodBtn;

        [UIPath("Buttom/Group/EntertainmentBtn")]
        public UIEventListener entertainmentBtn;

        [UIPath("Buttom/Group/CommonBtn")]
        public UIEventListener commonBtn;



        [UIPath("TipWindow")]
        public TechnologyTip tipWindow;

        /// <summary>
        /// 科技节点缓存列表
        /// </summary>
        List<TechnologyItem> technologyCacheItemList = new List<TechnologyItem>();
        /// <summary>
        /// 科技面板缓存的队列，用来适配列表的对象的缓存，总会设置为固定值（显示值）
        /// </summary>
        Queue<TechnologyItem> technologyItemCacheQueue = new Queue<TechnologyItem>();
        /// <summary>
        /// Items showing the current category, in config Sort order. The lookups in UpdateView,
        /// GetTechnologyItem and LevelUpdateCard search only this list, so cards of other
        /// categories are never found.
        /// </summary>
        List<TechnologyItem> curTechnologyItemList = new List<TechnologyItem>();

        /// <summary>
        /// Assigned at the end of StartActiveCards; starts at 0.
        /// </summary>
        private int curTypeView = 0;

        /// <summary>
        /// 类型配置列表
        /// </summary>
        private Dictionary<int, List<CardConfig>> cardCfgListDic = new Dictionary<int, List<CardConfig>>();
        /// <summary>
        /// 是否初始化表格
        /// </summary>
        public bool isInit = false;


        protected override void Awake()
        {
            base.Awake();

        }

        /// <summary>
        /// StartActiveCards reads cardCfgListDic[type], so a category is usable only after this
        /// method has filled its entry; keys other than 1 to 3 throw.
        /// </summary>
        public override void OnInjectComplete(List<object> components)
        {
            base.OnInjectComplete(components);
            //科技节点缓存
            itemCache.SetActive(false);
            tipWindow.obj.SetActive(false);

            // Registered here and removed in OnDestroy, so OnClickScreen receives screen clicks
            // through UIManager only while this view exists.
            UIManager.Instance.clickEvent.AddListener(OnClickScreen);

            activeSprite = foodBtn.GetComponent<Image>().sprite;
            disActiveSprite = grayImage.sprite;
            cardMasterBtn.onClick += OnClick;
            foodBtn.onClick += OnClick;
            entertainmentBtn.onClick += OnClick;
            commonBtn.onClick += OnClick;
            
            

            // Cleared first so that a second injection does not hit duplicate keys in Add.
            cardCfgListDic.Clear();
            // Each category list copies all CardConfig values, keeps those of one Type and sorts
            // them by Sort ascending; this order decides which pooled item shows which card.
            List<CardConfig> clothCfgList = new List<CardConfig>(ConfigManager.Instance.GetDatas<CardConfig>().Values).FindAll(x => x.Type.Equals(1));
            clothCfgList.Sort((x, y) =>
            {
                return x.Sort.CompareTo(y.Sort);
            });

            cardCfgListDic.Add(1, clothCfgList);

            List<CardConfig> funCfgList = new List<CardConfig>(ConfigManager.Instance.GetDatas<CardConfig>().Values).FindAll(x => x.Type.Equals(2));
            funCfgList.Sort((x, y) =>
            {
                return x.Sort.CompareTo(y.Sort);
            });

            cardCfgListDic.Add(2, funCfgList);



            List<CardConfig> commonCfgList = new List<CardConfig>(ConfigManager.Instance.GetDatas<CardConfig>().Values).FindAll(x => x.Type.Equals(3));
            commonCfgList.Sort((x, y) =>
            {
                return x.Sort.CompareTo(y.Sort);
            });

            cardCfgListDic.Add(3, commonCfgList);




        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Hooks server card updates to the two-list UpdateView.
            Binder.Add<List<TechCardInfo>>("updateTechnology", UpdateView);

        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            UIManager.Instance.clickEvent.RemoveListener(OnClickScreen);
            // Drains the pool, which at this point holds every item ever created (see
            // StartActiveCards).
            while (technologyItemCacheQueue.Count > 0)
            {
                TechnologyItem item = technologyItemCacheQueue.Dequeue();
                item.OnDestroy();

                // An item whose unlock image is hidden gets its card recorded.
                if (!item.unLockImage.activeSelf)
                {
                    ContextBase<TechnologyContext>.Instance.SetCardInfoRecord(item.cardConfig.TypeId);
                }
                // This pass records every config that has server info. It sits inside the drain
                // loop, so it repeats once per pooled item and is skipped when the pool is empty.
                List<CardConfig> allCfg = ConfigManager.Instance.GetDataList<CardConfig>();
                for (int i = 0; i < allCfg.Count; i++)
                {
                     if (ContextBase<TechnologyContext>.Instance.GetNetCardInfo(allCfg[i].TypeId) !=null)
                    {
                        ContextBase<TechnologyContext>.Instance.SetCardInfoRecord(allCfg[i].TypeId);
                    }
                }
            }
           
            
            
        }

        private void OnEnable()
        {
            // Cleared here and set again when StartActiveCards finishes, so isInit stays false
            // while a tab is still being built.
            isInit = false;
            //考虑到关闭页面后，游戏内仍然经过一段时间，需要刷新挂机天数
            BindingContext.ReqHangUpTime();
            //注意 初始化进来的页面默认为 食衣类型
            ActiveCardList(1);
        }

     

        private void OnClickScreen(bool clickUI)
        {
            
            // Every shown item is turned back to its front, except one whose help button or red
            // help button reports the pointer inside (isEnter).
            for(int i = 0; i< curTechnologyItemList.Count; i++)
            {
                var item = curTechnologyItemList[i];
                if (!item.helpBtn.isEnter && !item.helpRedBtn.isEnter)
                {
                    item.front.SetActive(true);
                    item.backInfo.gameObject.SetActive(false);
                }
            }
        }

        private void OnClick(UIEventListener go, PointerEventData eventData)
        {
            if (go.Equals(cardMasterBtn))
            {
                // With a level count of 0 or less for argument 0, only the text of tip 8000006
                // pops up; otherwise hang-up time is requested and the tip window opens.
                if(BindingContext.CountCardLevels(0) <= 0)
                {
                    PopupBoxManager.ShowFlutterPopupBox(ConfigManager.Instance.Get<TipsConfigData>(8000006).Dec);
                }
                else
                {
                    BindingContext.ReqHangUpTime();
                    //设置挂机天数
                    tipWindow.obj.SetActive(true);
                }
                // The signal is dispatched whether or not the window opened.
                TechnologyContext.clickCardMasterBtnSignal.Dispatch();
            }
            if (go.Equals(foodBtn))
            {
                ActiveCardList(1);
            }
            if (go.Equals(entertainmentBtn))
            {
                ActiveCardList(2);
            }
            if (go.Equals(commonBtn))
            {
                ActiveCardList(3);
            }
        }

        /// <summary>
        /// 批量刷新界面
        /// </summary>
        /// <param name="oldInfos"></param>
        /// <param name="newInfos"></param>
        public void UpdateView(List<TechCardInfo> oldInfos, List<TechCardInfo> newInfos)
        {
            // Skipped while this object is inactive; OnEnable rebuilds the list on the next show
            // anyway.
            if (!gameObject.activeSelf)
            {
                return;
            }
            Debug.LogWarning("TechnologyView 刷新界面列表");

            for (int i = 0; i < newInfos.Count; i++)
            {
                TechCardInfo netCardInfo = newInfos[i];
                // Negative card ids are skipped before any config lookup.
                if (netCardInfo.cardId <0)
                {
                    continue;
                }
                CardConfig cfg = ConfigManager.Instance.Get<CardConfig>(netCardInfo.cardId);
                // An item matches only if it shows this card and the card's Type equals
                // curTypeView; cards from another category are left untouched.
                TechnologyItem item = curTechnologyItemList.Find(x => x.cardConfig.TypeId.Equals(netCardInfo.cardId)&& cfg.Type.Equals(curTypeView));
                if (item != null)
                {
                    item.UpdateView(ConfigManager.Instance.Get<CardConfig>(netCardInfo.cardId), netCardInfo,false);
                }
            }
            // Each tab label shows its category's level count from BindingContext, refreshed after
            // every update batch.
            foodBtn.GetComponentInChildren<Text>().text = "衣食 Lv." + BindingContext.CountCardLevels(1).ToString();
            entertainmentBtn.GetComponentInChildren<Text>().text = "娱乐 Lv." + BindingContext.CountCardLevels(2).ToString();
            commonBtn.GetComponentInChildren<Text>().text = "公共 Lv." + BindingContext.CountCardLevels(3).ToString();
            SetCardTypeRed();
        }


        /// <summary>
        /// 单个 刷新界面
        /// </summary>
        /// <param name="netCardInfo"></param>
        public void UpdateView(TechCardInfo netCardInfo)
        {
            // Same steps as the list overload for a single card, but this one runs even while the
            // view is inactive.
            if (netCardInfo.cardId < 0)
            {
                return;
            }
            Debug.LogWarning("TechnologyView 刷新界面 cardId=" + netCardInfo.cardId);

            CardConfig cfg = ConfigManager.Instance.Get<CardConfig>(netCardInfo.cardId);
            TechnologyItem item = curTechnologyItemList.Find(x => x.cardConfig.TypeId.Equals(netCardInfo.cardId) && cfg.Type.Equals(curTypeView));
            if (item != null)
            {
                //输落网的cardInfo的配置卡牌Id是什么
                //然后根据该ID去查找当前页面上的科技牌，上面的卡牌的id
                //判断这个卡牌id是不是与上面的一样，如果是一样则可以进行刷新当前这个item
                //如果不是一样，则不进行刷新
                item.UpdateView(ConfigManager.Instance.Get<CardConfig>(netCardInfo.cardId), netCardInfo,false);
            }
            foodBtn.GetComponentInChildren<Text>().text = "衣食 Lv." + BindingContext.CountCardLevels(1).ToString();
            entertainmentBtn.GetComponentInChildren<Text>().text = "娱乐 Lv." + BindingContext.CountCardLevels(2).ToString();
            commonBtn.GetComponentInChildren<Text>().text = "公共 Lv." + BindingContext.CountCardLevels(3).ToString();
            SetCardTypeRed();
        }


        /// <summary>
        /// 获得该科技牌的科技item
        /// </summary>
        /// <param name="configId"></param>
        /// <returns></returns>
        public TechnologyItem GetTechnologyItem(int configId)
        {
            // Returns null for a card that is not in the current category or not yet instantiated.
            return curTechnologyItemList.Find(x => x.cardConfig.TypeId.Equals(configId));
        }

        /// <summary>
        /// 有卡牌进行升级操作，然后刷新界面
        /// </summary>
        public void LevelUpdateCard(int levelCardId)
        {
            // Unlike UpdateView, this match ignores curTypeView and passes true as the last
            // UpdateView argument.
            var item = curTechnologyItemList.Find(x => x.cardConfig.TypeId.Equals(levelCardId));
            CardConfig cfg = ConfigManager.Instance.Get<CardConfig>(levelCardId);


            TechCardInfo netCardInfo = ContextBase<TechnologyContext>.Instance.GetNetCardInfo(levelCardId);
            Debug.LogWarning("刷新界面， 卡牌升级成功 levelCardId=" + levelCardId);
            // The config and server lookups above run even when the card is not on screen; only
            // the item refresh is skipped.
            if (item == null)
            {
                return;
            }
            item.UpdateView(cfg, netCardInfo, true);

        }




        /// <summary>
        /// 激活 cardList
        /// </summary>
        /// <param name="type"></param>
        public void ActiveCardList(int type)
        {
            // StopCoroutine with a string stops only coroutines started with that same string, so
            // StartActiveCards must stay started by name for a tab switch to cancel a build in
            // progress.
            StopCoroutine("StartActiveCards");
            StartCoroutine("StartActiveCards", type);
        }

        /// <summary>
        /// 协程-激活卡牌列表
        /// </summary>
        /// <returns></returns>
        IEnumerator StartActiveCards(int type)
        {
            // All three tabs get the grey sprite, then the chosen one gets the active sprite; any
            // other type value leaves all three grey.
            foodBtn.GetComponent<Image>().sprite = disActiveSprite;
            entertainmentBtn.GetComponent<Image>().sprite = disActiveSprite;
            commonBtn.GetComponent<Image>().sprite = disActiveSprite;
            switch (type)
            {
                case 1:
                    foodBtn.GetComponent<Image>().sprite = activeSprite;
                    break;
                case 2:
                    entertainmentBtn.GetComponent<Image>().sprite = activeSprite;
                    break;
                case 3:
                    commonBtn.GetComponent<Image>().sprite = activeSprite;
                    break;
                default:
                    break;
            }

            // Pool rebuild invariant: technologyCacheItemList keeps every created item in creation
            // order, so the i-th config of a category always lands on the i-th created item.
            technologyItemCacheQueue.Clear();
            //1.先将cache中的物体暂时回收
            for (int i = 0; i < technologyCacheItemList.Count; i++)
            {
                technologyItemCacheQueue.Enqueue(technologyCacheItemList[i]);
            }

            //2.初始化列表存储
            technologyCacheItemList.Clear();
            curTechnologyItemList.Clear();


            //3.从cache对象池中查找需要进行显示的，放进显示列表中,并更新视图显示
            List<CardConfig> sameTypeList = cardCfgListDic[type];
            List<CardConfig> noInitConfigList = new List<CardConfig>();
            for (int i = 0; i < sameTypeList.Count; i++)
            {
                CardConfig config = sameTypeList[i];

                // Example: with 5 pooled items and 8 configs, all 5 are reused and 3 are left for
                // step 6; with 10 pooled items and 8 configs, 8 are reused and the last 2 are
                // hidden in step 4.
                if (technologyItemCacheQueue.Count > 0)
                {
                    TechnologyItem item = technologyItemCacheQueue.Dequeue();
                    item.obj.SetActive(true);
                    item.UpdateView(config, ContextBase<TechnologyContext>.Instance.GetNetCardInfo(config.TypeId), false);
                    technologyCacheItemList.Add(item);
                    //添加到列表组上
                    curTechnologyItemList.Add(item);
                }
                else
                {
                    noInitConfigList.Add(config);
                }
            }

            //4.将之前没有显示的对象，设为非活跃.
            //回收之前队列无法满足的对象，设为非显示，添加到cache对象池中
            while (technologyItemCacheQueue.Count > 0)
            {
                TechnologyItem item = technologyItemCacheQueue.Dequeue();
                item.obj.SetActive(false);
                technologyCacheItemList.Add(item);
            }

            //5.回填cache对象池
            for (int i = 0; i < technologyCacheItemList.Count; i++)
            {
                technologyItemCacheQueue.Enqueue(technologyCacheItemList[i]);
            }

            //6.初始化剩余的
            for (int i = 0; i < noInitConfigList.Count; i++)
            {
                CardConfig config = noInitConfigList[i];
                // Unity parents each clone under itemRoot, after the existing children.
                GameObject obj = UnityEngine.GameObject.Instantiate(itemCache, itemRoot);

                obj.SetActive(true);
                TechnologyItem item = new TechnologyItem(obj, config, ContextBase<TechnologyContext>.Instance.GetNetCardInfo(config.TypeId));
                curTechnologyItemList.Add(item);
                technologyCacheItemList.Add(item);
                // Also enqueued, so the pool again holds every created item for the next switch
                // and for OnDestroy.
                technologyItemCacheQueue.Enqueue(item);
                // Waits one frame per new item, spreading instantiation across frames. If a tab
                // switch stops the coroutine here, the next build reuses the items already
                // created.
                yield return 1;
            }
            //刷新下界面
            UpdateView(null, ContextBase<TechnologyContext>.Instance.netCardInfoList);
            SetCardTypeRed();
            if (ContextBase<TechnologyContext>.Instance.GetCardCount() <= 0)
            {
                cardMasterBtn.gameObject.SetActive(false);
            }
            else
            {
                cardMasterBtn.gameObject.SetActive(true);
            }
            // Set only after the whole build, including the per-frame instantiation, has
            // completed.
            curTypeView = type;
            isInit = true;
        }


        protected override void Update()
        {
            base.Update();
            // Checked every frame: the card master button shows only while the context holds at
            // least one card.
            if(ContextBase<TechnologyContext>.Instance.GetCardCount() <= 0)
            {
                cardMasterBtn.gameObject.SetActive(false);
                return;
            }
            cardMasterBtn.gameObject.SetActive(true);
        }

        protected override void UpdatePerSecond()
        {
            base.UpdatePerSecond();
            // Once a second the tip window refreshes, and the card master red dot follows
            // IsShowMaxMoneyRed.
            tipWindow.UpdateView();

            cardMasterBtn.transform.Find("Red").gameObject.SetActive(BindingContext.IsShowMaxMoneyRed());
        }

        /// <summary>
        /// 红点刷新函数
        /// </summary>
        public void SetCardTypeRed()
        {
            // Refreshes the dots of all three categories.
            SetCardTypeRed(1);
            SetCardTypeRed(2);
            SetCardTypeRed(3);
        }


        /// <summary>
        /// 设置科技点的红点设置函数
        /// </summary>
        /// <param name="type"></param>
        public void SetCardTypeRed(int type)
        {
            // Each category's Red child follows GetCardTypeRecord; types other than 1 to 3 are
            // ignored.
            switch (type)
            {
                case 1:
                    foodBtn.transform.Find("Red").gameObject.SetActive(
                        ContextBase<TechnologyContext>.Instance.GetCardTypeRecord(type)
                        );
                    break;
                case 2:
                    entertainmentBtn.transform.Find("Red").gameObject.SetActive(   
                        ContextBase<TechnologyContext>.Instance.GetCardTypeRecord(type)
                        );
                    break;
                case 3:
                    commonBtn.transform.Find("Red").gameObject.SetActive(
                        ContextBase<TechnologyContext>.Instance.GetCardTypeRecord(type)
                        );
                    break;
                default:
                    break;
            }
        }

    }
}
