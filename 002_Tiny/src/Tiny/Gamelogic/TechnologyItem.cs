/*
 * Drives the UI of a single technology card. The constructor finds the card's child widgets under
 * "Item", wires the help, red-help and level buttons to OnClick, and then calls UpdateView.
 * UpdateView first resets the card to a locked look. When server card info is given, it calls
 * ActiveUpdateCard, which shows the level, the progress bar, the upgrade button and its cost.
 * ActiveUpdateCard stores the current level's upgrade config in a field that OnClick and the next
 * level-up pass read. Card type 1, 2 or 3 selects the blue, purple or green template skin.
 */
using DG.Tweening;
using System;
using System.Linq;
using Tiny.Asset;
using Tiny.Config;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.UI;
using Tiny.Utility;
using Newtonsoft.Json;
namespace Tiny.Gamelogic
{
    /// <summary>
    /// Holds references to one card's widgets, plus the tween and effect instance that a level-up
    /// creates.
    /// </summary>
    [Serializable]
    public class TechnologyItem
    {
        /// <summary>  
        ///   对应配置
        /// </summary>
        private CardUpgradeConfig upgradeConfig;
        /// <summary>  
        ///   按钮组件
        /// </summary>
        public GameObject obj;

        /// <summary>
        /// Scale tween from the last level-up, kept so it can be killed before a new one starts or
        /// in OnDestroy.
        /// </summary>
        private Tweener tweener;
        /// <summary>
        /// Config currently shown; UpdateView replaces it on each call.
        /// </summary>
        public CardConfig cardConfig;
        /// <summary>  
        ///   前面组件
        /// </summary>
        public GameObject front;
        /// <summary>  
        ///   后面说明组件
        /// </summary>
        public Text backInfo;
        /// <summary>
        /// 下一级增加信息
        /// </summary>
        public Text nextLevelInfo;
        /// <summary>
        /// 等级底图
        /// </summary>
        public Image levelImage;
        /// <summary>
        /// 帮助按钮
        /// </summary>
        public PointerClickListener helpBtn;
        /// <summary>
        /// 小红帮助按钮
        /// </summary>
        public PointerClickListener helpRedBtn;
        /// <summary>
        /// 等级文本
        /// </summary>
        public Text levelTex;
        /// <summary>  
        ///   未解锁按钮
        /// </summary>
        public GameObject unLockImage;
        /// <summary>  
        ///   Effect按钮
        /// </summary>
        public Image effectIcon;
        /// <summary>  
        ///   进度条
        /// </summary>
        public GameObject bar;
        /// <summary>  
        ///   升级按钮
        /// </summary>
        public PointerClickListener levelBtn;

        /// <summary>  
        ///   相关UI
        /// </summary>
        GameObject item;
        /// <summary>
        /// Template objects from TechnologyView whose sprites are copied onto this card by type;
        /// the constructor hides them.
        /// </summary>
        GameObject itemBlue;
        GameObject itemPurple;
        GameObject itemGreen;
        /// <summary>
        /// Particle effect instance from the last level-up; it is destroyed before a new one is
        /// made and when UpdateView runs.
        /// </summary>
        GameObject effect;
  
        /// <summary>
        /// Resolved from the TechnologyContext singleton on each access rather than cached.
        /// </summary>
        private ResourceLoader resourceLoader => ContextBase<TechnologyContext>.Instance.resourceLoader;
        
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="ui"></param>
        /// <param name="config"></param>
        public TechnologyItem(GameObject ui, CardConfig config, ProtoVO.TechCardInfo netCardInfo = null)
        {
            // The root must contain a child named "Item", and the sub-paths searched below must
            // exist, or Find returns null and the following calls fail.
            this.obj = ui;
            cardConfig = config;

            this.item = obj.transform.Find("Item").gameObject;
            // The three templates are shared view objects, so every card built here hides them
            // again.
            itemBlue = ContextBase<TechnologyContext>.Instance.GetView<TechnologyView>().itemBlue;
            itemPurple = ContextBase<TechnologyContext>.Instance.GetView<TechnologyView>().itemPurple;
            itemGreen = ContextBase<TechnologyContext>.Instance.GetView<TechnologyView>().itemGreen;
           

            itemBlue.gameObject.SetActive(false);
            itemPurple.gameObject.SetActive(false);
            itemGreen.gameObject.SetActive(false);
            var item = this.item;
            front = item.transform.Find("Front").gameObject;
            backInfo = item.transform.Find("BackInfo").GetComponent<Text>();
            nextLevelInfo = item.transform.Find("BackInfo/NextLevel").GetComponent<Text>();
            helpBtn = PointerClickListener.Get(item.transform.Find("HelpBtn"));
            helpRedBtn = PointerClickListener.Get(item.transform.Find("HelpRedBtn"));
            levelBtn = PointerClickListener.Get(item.transform.Find("LevelBtn"));
            levelTex = item.transform.Find("Level/Value").GetComponent<Text>();
            
            bar = item.transform.Find("Bar").gameObject;
            effectIcon = item.transform.Find("Front/EffectIcon").GetComponent<Image>();
            levelImage = item.transform.Find("Level").GetComponent<Image>();
            unLockImage = item.transform.Find("UnLock").gameObject;
            // Sets the locked overlay sprite from the "Atlas_Card" atlas once; UpdateView only
            // toggles it afterwards.
            unLockImage.GetComponent<Image>().sprite = resourceLoader.LoadSprite("Atlas_Card", "kjkp_zhezhao01");

            helpRedBtn.gameObject.SetActive(false);

            levelBtn.gameObject.SetActive(false);
            unLockImage.SetActive(true);
            // All three buttons share one handler, which tells them apart by comparing the clicked
            // GameObject.
            helpBtn.onClick = OnClick;
            levelBtn.onClick = OnClick;
            helpRedBtn.onClick = OnClick;


            // With null netCardInfo the card stays in the locked state that UpdateView sets up.
            UpdateView(config, netCardInfo);
        }
        /// <summary>
        /// Rebuilds the whole card from config. It first applies the locked defaults ("Lv.1",
        /// hidden fill bar, "未解锁" text, level-2 preview). Only after that does it apply server
        /// data, so an unlocked card ends up showing its own values. levelUp is passed through to
        /// trigger the upgrade feedback.
        /// </summary>
        public void UpdateView(CardConfig config, ProtoVO.TechCardInfo netCardInfo=null,bool levelUp=false)
        {
            cardConfig = config;

            // The root is renamed to the type id, so other code can find the card by name.
            obj.name = cardConfig.TypeId.ToString();
            // Types other than 1, 2 or 3 match no case and keep the sprites from the previous
            // update.
            switch (cardConfig.Type)
            {
                case 1:
                    item.GetComponent<Image>().sprite = itemBlue.GetComponent<Image>().sprite;
                    item.GetComponent<Image>().sprite = itemBlue.GetComponent<Image>().sprite;
                    helpBtn.GetComponent<Image>().sprite = itemBlue.transform.Find("HelpBtn").GetComponent<Image>().sprite;
                    levelImage.GetComponent<Image>().sprite = itemBlue.transform.Find("Level").GetComponent<Image>().sprite;
                    break;
                case 2:
                    item.GetComponent<Image>().sprite = itemPurple.GetComponent<Image>().sprite;
                    item.GetComponent<Image>().sprite = itemPurple.GetComponent<Image>().sprite;
                    helpBtn.GetComponent<Image>().sprite = itemPurple.transform.Find("HelpBtn").GetComponent<Image>().sprite;
                    levelImage.GetComponent<Image>().sprite = itemPurple.transform.Find("Level").GetComponent<Image>().sprite;
                    break;
                case 3:
                    item.GetComponent<Image>().sprite = itemGreen.GetComponent<Image>().sprite;
                    item.GetComponent<Image>().sprite = itemGreen.GetComponent<Image>().sprite;
                    helpBtn.GetComponent<Image>().sprite = itemGreen.transform.Find("HelpBtn").GetComponent<Image>().sprite;
                    levelImage.GetComponent<Image>().sprite = itemGreen.transform.Find("Level").GetComponent<Image>().sprite;
                    break;
            }
  
            // Hides the small effect icon when the config gives no mini icon, so a stale sprite is
            // not left visible.
            if (string.IsNullOrEmpty(config.IconMini))
            {
                effectIcon.gameObject.SetActive(false);
            }
            else
            {
                effectIcon.gameObject.SetActive(true);
                effectIcon.sprite = resourceLoader.LoadSprite(config.IconMini);
            }

            front.transform.Find("Icon").GetComponent<Image>().sprite = resourceLoader.LoadSprite(cardConfig.Icon);

            levelTex.text = "Lv.1";
            backInfo.transform.Find("Name").GetComponent<Text>().text = ConfigManager.Instance.Get<ItemConfig>(cardConfig.ItemId).Name;
            bar.transform.Find("Bar").gameObject.SetActive(false);
            bar.transform.Find("Value").GetComponent<Text>().text = "未解锁";

            // Locked cards describe the level-1 buff; unlocked cards describe the buff at their
            // current level. The level must be a key in cardUpgradeCfgDic.
            if (netCardInfo==null)
            {
                var config_item = cardConfig.cardUpgradeCfgDic[1];
                var buffConfig = ConfigManager.Instance.Get<BUFFConfig>(config_item.BuffId);
                front.transform.Find("Info").GetComponent<Text>().text = cardConfig.TypeDec + ContextBase<TechnologyContext>.Instance.GetBuffValueTex(buffConfig);
            }
            else
            {
                var config_item = cardConfig.cardUpgradeCfgDic[netCardInfo.level];
                var buffConfig = ConfigManager.Instance.Get<BUFFConfig>(config_item.BuffId);
                front.transform.Find("Info").GetComponent<Text>().text = cardConfig.TypeDec + ContextBase<TechnologyContext>.Instance.GetBuffValueTex(buffConfig);
            }


          

            // The back text is filled with the level-1 value here; ActiveUpdateCard overwrites it
            // with the current level's value when the card is unlocked.
            var level_1_config = cardConfig.cardUpgradeCfgDic[1];
            var buffTex = ConfigManager.Instance.Get<BUFFConfig>(level_1_config.BuffId);
            var backStr = cardConfig.Object.Replace("#1#", ContextBase<TechnologyContext>.Instance.GetBuffValueTex(buffTex));

            this.backInfo.text = backStr;
            // A locked card previews what level 2 adds.
            nextLevelInfo.text = UIManager.Instance.Get<TechnologyContext>().GetLevelAddInfo(cardConfig.TypeId, 2);
            unLockImage.gameObject.SetActive(true);
            helpRedBtn.gameObject.SetActive(false);
            helpBtn.gameObject.SetActive(true);
            levelBtn.gameObject.SetActive(false);
            bar.SetActive(true);
            // Removes any leftover level-up effect, because the card is about to be redrawn.
            if (effect!=null)
            {
                ContextBase<TechnologyContext>.Instance.resourceLoader.DestroyInstance(effect, 0f);
            }




            if (netCardInfo!=null)
            {
                
                ActiveUpdateCard(netCardInfo, levelUp);
            }
        }
        /// <summary>
        /// Applies server state to an unlocked card. It expects the levels in cardUpgradeCfgDic to
        /// be keyed 1..Count, so a level equal to Count means the card is at max level.
        /// </summary>
        private void ActiveUpdateCard(ProtoVO.TechCardInfo netCardInfo,bool levelUp=false)
        {
            unLockImage.SetActive(false);

            levelTex.text = "Lv."+ netCardInfo.level.ToString();

            var config_item = cardConfig.cardUpgradeCfgDic[netCardInfo.level];
            var buffConfig = ConfigManager.Instance.Get<BUFFConfig>(config_item.BuffId);
            var backStr = cardConfig.Object.Replace("#1#", ContextBase<TechnologyContext>.Instance.GetBuffValueTex(buffConfig));

            this.backInfo.text = backStr;
            // The next level is clamped to the highest key. Example: Count 5 and level 3 gives 4;
            // level 5 gives 6, which is clamped to 5. The max-level branch then hides that text
            // anyway.
            int nextLevel = netCardInfo.level+1;
            if (nextLevel >= cardConfig.cardUpgradeCfgDic.Count)
                nextLevel = cardConfig.cardUpgradeCfgDic.Count;
            string nextStr = ContextBase<TechnologyContext>.Instance.GetLevelAddInfo(cardConfig.TypeId, nextLevel);


            nextLevelInfo.text = nextStr;
           
            // At max level, the upgrade button and fill are hidden and the bar shows "已满级".
            if (netCardInfo.level >= cardConfig.cardUpgradeCfgDic.Count)
            {
                levelBtn.gameObject.SetActive(false);
                bar.SetActive(true);
                bar.transform.Find("Bar").gameObject.SetActive(false);
                bar.transform.Find("Value").GetComponent<Text>().text = "已满级";
                nextLevelInfo.gameObject.SetActive(false);

            }
            else
            {

                // Upgrade feedback only: a gold popup, a toast, a sound, an effect and a scale
                // pulse. It reads upgradeConfig as left by the previous call, which is the config
                // of the level just left, so its cost is the amount spent.
                if (levelUp)
                {
                    // Cost is either "-1" (free) or "itemId_amount". For example, "7_250" gives
                    // amount 250, shown as a negative gold change at the button.
                    if (upgradeConfig.Cost != "-1")
                    {
                        var num = int.Parse(upgradeConfig.Cost.Split('_')[1]);
                        EffectManager.Instance.ShowSubGold(-num, levelBtn.transform.position);
                    }
                    PopupBoxManager.ShowFlutterPopupBox("升级成功!");
                    AudioManager.Instance.PlayEffectSingle("technology_upgrade", 0f);
                    if (effect!=null)
                    {
                        ContextBase<TechnologyContext>.Instance.resourceLoader.DestroyInstance(effect, 0f);
                    }
                    effect = CreatEffect(cardConfig.Type);
                    effect.transform.SetParent(this.obj.transform, false);
                    // The effect is parented to the card and scheduled for destruction after 3
                    // seconds. The field keeps the reference, so a later update may destroy it
                    // first.
                    ContextBase<TechnologyContext>.Instance.resourceLoader.DestroyInstance(effect, 3f);

                    // Killing the old tween and resetting the scale stops overlapping pulses from
                    // compounding the scale.
                    tweener?.Kill();
                    obj.transform.localScale = Vector3.one;
                    // Scales up to 1.1 over 0.25 seconds, then snaps straight back to 1 when the
                    // tween completes.
                    tweener = obj.transform.DOScale(Vector3.one * 1.1f, 0.25f).OnComplete(() =>
                    {
                        obj.transform.localScale = Vector3.one;
                    });
                }



                // From here on, upgradeConfig is the config of the current level, which OnClick
                // uses for the upgrade cost.
                upgradeConfig = cardConfig.cardUpgradeCfgDic[netCardInfo.level];
  
                bar.transform.Find("Bar").gameObject.SetActive(true);
                // Fill is progress toward the next level. For example, currentNums 3 and Nums 10
                // give 0.3 and the text "3/10". The casts to float keep the division from
                // truncating to 0.
                bar.transform.Find("Bar").GetComponent<Image>().fillAmount = (float)netCardInfo.currentNums / (float)upgradeConfig.Nums;
          

                bar.transform.Find("Value").GetComponent<Text>().text = netCardInfo.currentNums.ToString() + "/" + upgradeConfig.Nums.ToString();
         
         

                // Once enough items are collected, the progress bar is replaced by the upgrade
                // button.
                if (netCardInfo.currentNums >= upgradeConfig.Nums)
                {
                    bar.SetActive(false);
                    levelBtn.gameObject.SetActive(true);
                    // The cost item's icon and amount are shown, and the amount turns red when
                    // CheckMoney reports the player lacks it. A free upgrade shows the "NoCost"
                    // child instead.
                    if (upgradeConfig.Cost != "-1")
                    {
                        var itemId = int.Parse(upgradeConfig.Cost.Split('_')[0]);
                        var num = int.Parse(upgradeConfig.Cost.Split('_')[1]);

                        var itemConfig = ConfigManager.Instance.Get<ItemConfig>(itemId);
                        bool have = GameData.Instance.CheckMoney(itemId, num);
                        levelBtn.transform.Find("NeedCost").gameObject.SetActive(true);
                        levelBtn.transform.Find("NoCost").gameObject.SetActive(false);
                        if (have)
                        {
                            levelBtn.transform.Find("NeedCost/Value").GetComponent<Text>().color = Color.white;
                        }
                        else
                        {
                            levelBtn.transform.Find("NeedCost/Value").GetComponent<Text>().color = Color.red;
                        }
                        levelBtn.transform.Find("NeedCost/Icon").GetComponent<Image>().sprite = resourceLoader.LoadSprite(itemConfig.Icon);
                        levelBtn.transform.Find("NeedCost/Value").GetComponent<Text>().text = Tools.MoneyChange(num);
                    }
                    else
                    {
                        levelBtn.transform.Find("NeedCost").gameObject.SetActive(false);
                        levelBtn.transform.Find("NoCost").gameObject.SetActive(true);
                    }
                }
                else
                {
                    bar.SetActive(true);
                    levelBtn.gameObject.SetActive(false);
                }
  
            }



            // The flag is read and then immediately set on the record, so the red help button
            // shows the state read before this call.
            bool newInfo = ContextBase<TechnologyContext>.Instance.GetCardInfoRecord(netCardInfo.cardId);
            helpRedBtn.gameObject.SetActive(newInfo);
            helpBtn.gameObject.SetActive(!newInfo);

            ContextBase<TechnologyContext>.Instance.SetCardInfoRecord(netCardInfo.cardId);
        }
        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="go"></param>
        public void OnClick(GameObject go)
        {


            // The help buttons toggle between the front face and the back description. Either help
            // press leaves only the normal help button visible and records the card's type id.
            if (helpBtn.gameObject.Equals(go) || helpRedBtn.gameObject.Equals(go))
            {
                if (front.activeSelf)
                {
                    front.SetActive(false);
                    backInfo.gameObject.SetActive(true);
                }
                else
                {
                    front.SetActive(true);
                    backInfo.gameObject.SetActive(false);
                }
                helpRedBtn.gameObject.SetActive(false);
                helpBtn.gameObject.SetActive(true);
                UIManager.Instance.Get<TechnologyContext>().SetCardInfoRecord(cardConfig.TypeId);
            }
            if (levelBtn.gameObject.Equals(go))
            {
                if (upgradeConfig.Cost!="-1")
                {
                    var itemId = int.Parse(upgradeConfig.Cost.Split('_')[0]);
                    var num = int.Parse(upgradeConfig.Cost.Split('_')[1]);
                    var itemConfig = ConfigManager.Instance.Get<ItemConfig>(itemId);
                    if (!GameData.Instance.CheckMoney(itemId, num))
                    {
                        PopupBoxManager.ShowFlutterPopupBox(itemConfig.Name + "不足！");
                        AudioManager.Instance.PlayEffect("jbh_failure", 0f);
                        MonoSingleton<AdManager>.Instance.ShowMoneyDeficitPopupBox();
                        return;
                    }
                }
                // The money check is repeated here because the colour shown in ActiveUpdateCard
                // may be out of date. The server request and the signal run only when the player
                // can pay or the upgrade is free.
                ContextBase<TechnologyContext>.Instance.GetModel<TechnologyModel>().ReqCardLevel(cardConfig.TypeId);
              
                TechnologyContext.clickLevelBtnSignal.Dispatch(cardConfig.TypeId);
            }

        }

        /// <summary>
        /// Must be called when the card is torn down, so the scale tween does not keep running on a
        /// destroyed transform.
        /// </summary>
        public void OnDestroy()
        {
            tweener?.Kill();
        }
        /// <summary>
        /// Maps card type 1, 2 or 3 to its explosion prefab, instantiated with no parent. The
        /// caller then parents it to the card.
        /// </summary>
        private GameObject CreatEffect(int type)
        {
            switch (type)
            {
                case 1:
                    return ContextBase<TechnologyContext>.Instance.resourceLoader.Instantiate("StarExplosionBlue", null, false);
                case 2:
                    return ContextBase<TechnologyContext>.Instance.resourceLoader.Instantiate("StarExplosionPink", null, false);
                case 3:
                    return ContextBase<TechnologyContext>.Instance.resourceLoader.Instantiate("StarExplosionGreen", null, false);
            }
            // For any other type it returns null.
            return null;
        }
    }
}
