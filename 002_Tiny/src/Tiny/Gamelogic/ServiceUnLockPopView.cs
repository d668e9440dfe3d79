/*
 * Shows one of three popups in a single view: newly unlocked services with their summed profit, a
 * building upgrade with before and after text, or a service level-up with its buff. Each setter
 * switches which title, profit, info and level-up parts are visible, adds clones of a hidden item
 * template under serviceRoot, and plays a sound. All setters except the level-up one also restart
 * the fx object. Each setter calls SetMask first, which blocks tap-to-hide for half a second.
 * Clones stay in itemList until the view is enabled or disabled, at which point all of them are
 * destroyed.
 */
using System.Collections.Generic;
using DG.Tweening;
using ProtoVO;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Timers;
using Tiny.UIFrame;
using MonoEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class ServiceUnLockPopModel : ViewModelBase
    {
    }
    
    public class ServiceUnLockPopView : UnityGuiView<ServiceUnLockPopModel>
    {
        [UIPath("Image/Title")]public Text title;
        [UIPath("Image/OtherTittle")]public GameObject otherTittleObj;
        [UIPath("Image/OtherTittle/Title")]public Text otherTittle;
        [UIPath("ServiceList")]public Transform serviceRoot;
        [UIPath("ServiceList/Item")]public GameObject itemCache;
        [UIPath("Profit")]public GameObject profitObj;
        [UIPath("Profit/Value")]public Text profitTex;
        [UIPath("Info")]public Text info;
        [UIPath("LevelUp")]public GameObject levelUpObj;
        [UIPath("fx_9")]public GameObject fx;
        [UIPath("Mask")]public GameObject mask;
        private vp_Timer.Handle timer = new vp_Timer.Handle();
        private List<GameObject> itemList = new List<GameObject>();
        
    
        protected override void Awake()
        {
            base.Awake();
        }
        
        public override void OnInjectComplete(List<object> components)
        {
            base.OnInjectComplete(components);
            itemCache.SetActive(false);
            mask.SetActive(true);
            // A tap anywhere on the view hides it, but only after SetMask's timer has turned the
            // mask off. A popup therefore cannot be dismissed in its first 0.5 seconds.
            UIEventListener.Get(gameObject).onClick += (go, data) =>
            {
                if (!mask.activeSelf)
                {
                    Hide();
                }
            };
        }
        
        public void SetServiceView(List<ServiceData> serviceList)
        {
            SetMask();
            title.text = "新消费解锁";
            profitObj.SetActive(true);
            info.gameObject.SetActive(false);
            levelUpObj.SetActive(false);
            title.gameObject.SetActive(true);
            otherTittleObj.SetActive(false);
            
            // Pops the list in: the scale grows from 0.1 to 1.5 in 0.15 seconds, then settles at 1
            // over another 0.15 seconds, for 0.3 seconds in all.
            Sequence animator = DOTween.Sequence();
            serviceRoot.transform.localScale = Vector3.one*0.1f;
            animator.Append(serviceRoot.transform.DOScale(Vector3.one*1.5f, 0.15f));
            animator.Append(serviceRoot.transform.DOScale(Vector3.one*1, 0.15f));
            animator.Play();
            fx.SetActive(false);
            // Turning fx off and then on restarts it for this popup.
            fx.SetActive(true);
            
            // Sums the reward for each unlocked service. For example, rewards of 100 and 250 show
            // as the MoneyChange format of 350.
            int value = 0;
            for (int i = 0; i < serviceList.Count; i++)
            {
                int serviceType = serviceList[i].serviceId;
                RentRequireConfig require = ConfigManager.Instance.Get<RentRequireConfig>(serviceType);
                GameObject obj = GameObject.Instantiate(itemCache, serviceRoot);
                obj.SetActive(true);
                obj.transform.Find("Icon").GetComponent<Image>().sprite = resourceLoader.LoadAsset<Sprite>(require.RequireIcon);
                obj.transform.Find("Name").GetComponent<Text>().text = require.RequireName;
                itemList.Add(obj);
                value += MonoSingleton<BattleModel>.Instance.CountNormlTenantReward(serviceType);
            }
            
            profitTex.text = Tools.MoneyChange(value);
            AudioManager.Instance.PlayEffect("fw_unlock");
        }

        public void SetUnLockView(int buildId, BuildingUpgradeDecConfig upCfg)
        {
            SetMask();
            // The building's name is placed between a fixed prefix and a fixed suffix.
            title.text = "恭喜" +ConfigManager.Instance.Get<BuildingBaseConfig>(buildId).Name + "升级";
            profitObj.SetActive(false);
            info.gameObject.SetActive(true);
            levelUpObj.SetActive(false);
            title.gameObject.SetActive(true);
            otherTittleObj.SetActive(false);
            
            Sequence animator = DOTween.Sequence();
            serviceRoot.transform.localScale = Vector3.one*0.1f;
            animator.Append(serviceRoot.transform.DOScale(Vector3.one*1.5f, 0.15f));
            animator.Append(serviceRoot.transform.DOScale(Vector3.one*1, 0.15f));
            animator.Play();
            fx.SetActive(false);
            fx.SetActive(true);
            
            GameObject obj = GameObject.Instantiate(itemCache, serviceRoot);
            obj.SetActive(true);
            obj.transform.Find("Icon").GetComponent<Image>().sprite = resourceLoader.LoadAsset<Sprite>(upCfg.BUpgradeIcon);
            obj.transform.Find("Name").GetComponent<Text>().text = upCfg.Name;

            // Strips every '#' from both descriptions and shows them as before→after, with the
            // after part wrapped in a rich-text color tag.
            info.text = $"{upCfg.BUpgradeDEC.Replace("#", "")}→<color=#00FF00>{upCfg.AUpgradeDEC.Replace("#", "")}</color>";
            itemList.Add(obj);
            AudioManager.Instance.PlayEffect("fw_unlock");
        }

        /// <summary>
        /// Unlike the other setters, this hides the main title and shows the service name and level
        /// instead. It also hides the item name and leaves fx untouched.
        /// </summary>
        public void ServiceLevelUpView(ServiceData serviceData)
        {
            SetMask();
            profitObj.SetActive(false);
            info.gameObject.SetActive(false);
            levelUpObj.SetActive(true);
            title.gameObject.SetActive(false);
            otherTittleObj.SetActive(true);
            RentRequireConfig require = ConfigManager.Instance.Get<RentRequireConfig>(serviceData.serviceId);
            // Level-up data is looked up by the service's lvId, not by its serviceId.
            BuildingServiceLevelUpConfig levelUpCfg = ConfigManager.Instance.Get<BuildingServiceLevelUpConfig>(serviceData.lvId);
            otherTittle.text = levelUpCfg.ServiceName + "Lv." + levelUpCfg.Level;
            GameObject obj = GameObject.Instantiate(itemCache, serviceRoot);
            obj.SetActive(true);
            obj.transform.Find("Icon").GetComponent<Image>().sprite = resourceLoader.LoadSprite(require.RequireIcon);
            obj.transform.Find("Name").GetComponent<Text>().enabled = false;
            
            levelUpObj.transform.Find("Icon").GetComponent<Image>().sprite = resourceLoader.LoadSprite(levelUpCfg.UnlockBUFFICON);
            levelUpObj.transform.Find("Info").GetComponent<Text>().text = levelUpCfg.UnlockBUFFDec;
            
            Sequence animator = DOTween.Sequence();
            serviceRoot.transform.localScale = Vector3.one*0.1f;
            animator.Append(serviceRoot.transform.DOScale(Vector3.one*1.5f, 0.15f));
            animator.Append(serviceRoot.transform.DOScale(Vector3.one*1, 0.15f));
            animator.Play();
            BUFFConfig buffCfg = ConfigManager.Instance.Get<BUFFConfig>(levelUpCfg.UnlockBUFFId);
            // The buff value shown comes from TechnologyContext, for the buff id that this
            // level-up unlocks.
            levelUpObj.transform.Find("Value").GetComponent<Text>().text = TechnologyContext.Instance.GetBuffValueTex(buffCfg);
                
            itemList.Add(obj);
            AudioManager.Instance.PlayEffect("fw_unlock");
        }
        private void SetMask()
        {
            // The handle is reused, so canceling first keeps an earlier pending timer from turning
            // the mask off too soon.
            timer.Cancel();
            mask.SetActive(true);
            vp_Timer.In(0.5f, () => { mask.SetActive(false); }, timer);
        }

        void OnEnable()
        {
            // Clearing on both enable and disable means each show starts empty. Within one show,
            // repeated setter calls keep adding clones.
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject.Destroy(itemList[i]);
            }
            itemList.Clear();
        }

        void OnDisable()
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject.Destroy(itemList[i]);
            }
            itemList.Clear();
        }
    }
}
