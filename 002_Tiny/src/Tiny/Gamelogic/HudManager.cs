/*
 * Places per-tenant head tips on the bottom UI canvas and keeps them over their tenants. Init
 * instantiates the TenantTip prefab once and keeps its three children as hidden templates. The
 * signal handlers registered in Awake clone a template per tenant Id on first use, reuse that
 * clone afterward, record the tenant's latest data, and show or hide the clone. Update then moves
 * every clone to its tenant each frame, and Clear destroys all clones. Init has to run before any
 * signal arrives, since the handlers clone from TenantTip and its children.
 */
using System.Collections.Generic;
using Tiny.Asset;
using Tiny.Battle;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class HudManager : MonoSingleton<HudManager>
    {
        /// <summary>
        /// The template fields are filled by Init from children of the instantiated TenantTip; the
        /// handlers clone them and only the clones are positioned or shown.
        /// </summary>
        [HideInInspector]
        public GameObject TenantTip;
        [HideInInspector]
        public GameObject TenantBuildItemTip;
        [HideInInspector]
        public GameObject TenantSatisfactionTip;
        [HideInInspector]
        public GameObject Mosaic;

        /// <summary>
        /// Clones keyed by tenant Id; a tenant has at most one clone of each kind, created on its
        /// first signal and reused afterward.
        /// </summary>
        private Dictionary<int, GameObject> tenantBuildItemTipDic = new Dictionary<int, GameObject>();
        private Dictionary<int, GameObject> tenantSatisfactionTipDic = new Dictionary<int, GameObject>();
        private Dictionary<int, GameObject> mosaicTipDic = new Dictionary<int, GameObject>();
        /// <summary>
        /// Latest TenantData per tenant Id from any of the three handlers; Update indexes it for
        /// every clone, so each Id in a clone dictionary must also be here.
        /// </summary>
        private Dictionary<int, TenantData> tenantDataDic = new Dictionary<int, TenantData>();
        /// <summary>
        /// Mosaic type per tenant Id as last sent to OnMosaic; SetMosaicTipPos reads it to pick the
        /// scale factor.
        /// </summary>
        private Dictionary<int, int> mosaicTypeDic = new Dictionary<int, int>();

        /// <summary>
        /// Vertical offset added above the tenant for item and satisfaction tips, starting at
        /// main_offset, 150.
        /// </summary>
        private float m_tipOffset = main_offset;
        private const int main_offset = 150;
        private const int main_camera_offset = 80;
        private const int lookHouse_offset = 150;
        private const int lookHouse_camera_offset = 120;

        private ResourceLoader loader = new ResourceLoader();

        protected override void Awake()
        {
            // Listeners are removed again in OnDestroy so a destroyed manager is no longer called
            // by later dispatches.
            base.Awake();

            SignalManager.Instance.TenantHeadGoodsUI.AddListener(OnTenantHeadGoodsUI);
            SignalManager.Instance.LikeGoods.AddListener(OnLikeGoods);
            SignalManager.Instance.TenantHeadUIDelete.AddListener(OnTenantHeadUIDelete);
            SignalManager.Instance.ShowMosaic.AddListener(OnMosaic);
        }

        private void OnDestroy()
        {
            SignalManager.Instance.TenantHeadGoodsUI.RemoveListener(OnTenantHeadGoodsUI);
            SignalManager.Instance.LikeGoods.RemoveListener(OnLikeGoods);
            SignalManager.Instance.TenantHeadUIDelete.RemoveListener(OnTenantHeadUIDelete);
            SignalManager.Instance.ShowMosaic.RemoveListener(OnMosaic);
        }

        private void Start()
        {
        }

        private void Update()
        {
            UpdateTipOffset();

            // 房客物品tip跟随房客位置
            foreach (var kv in tenantBuildItemTipDic)
            {
                // Each handler writes tenantDataDic before adding a clone, and Clear empties both
                // together, so this lookup finds the key.
                var tData = tenantDataDic[kv.Key];
                if (tData != null)
                {
                    SetTenantBuildItemTipPos(kv.Value.gameObject, tData);
                }
            }

            // 房客好恶tip跟随房客位置
            foreach (var kv in tenantSatisfactionTipDic)
            {
                var tData = tenantDataDic[kv.Key];
                if (tData != null)
                {
                    SetTenantSatisfactionTipPos(kv.Value.gameObject, tData);
                }
            }

            // 贴片动画跟随房客位置
            foreach (var kv in mosaicTipDic)
            {
                var tData = tenantDataDic[kv.Key];
                if (tData != null)
                {
                    SetMosaicTipPos(kv.Value.gameObject, tData);
                }
            }
        }

        public void Init()
        {
            // Guarded so repeated calls keep the first TenantTip and do nothing more.
            if (TenantTip == null)
            {
                var pf = loader.Instantiate("TenantTip");
                TenantTip = MonoSingleton<UIManager>.Instance.bottomCanvas.gameObject.AddChild(pf);
                // As first sibling it is drawn beneath the bottom canvas's other children.
                TenantTip.transform.SetAsFirstSibling();
                TenantBuildItemTip = TenantTip.transform.Find("TenantBuildItemTip").gameObject;
                TenantSatisfactionTip = TenantTip.transform.Find("TenantSatisfactionTip").gameObject;
                Mosaic = TenantTip.transform.Find("Mosaic").gameObject;
                // Templates stay hidden so only the clones made by the handlers appear.
                TenantBuildItemTip.SetActive(false);
                TenantSatisfactionTip.SetActive(false);
                Mosaic.SetActive(false);
            }
        }

        /// <summary>
        /// Destroys every clone but keeps TenantTip and its templates, so handlers can clone again
        /// without another Init.
        /// </summary>
        public void Clear()
        {
            foreach (var kv in tenantBuildItemTipDic)
            {
                Destroy(kv.Value);
            }
            tenantBuildItemTipDic.Clear();

            foreach (var kv in tenantSatisfactionTipDic)
            {
                Destroy(kv.Value);
            }
            tenantSatisfactionTipDic.Clear();

            foreach (var kv in mosaicTipDic)
            {
                Destroy(kv.Value);
            }
            mosaicTipDic.Clear();

            tenantDataDic.Clear();
        }

        private void UpdateTipOffset()
        {
        }

        private void SetTenantBuildItemTipPos(GameObject tip, TenantData tData)
        {
            // Takes the point Tools.WorldToLocalPoint returns for the tenant's position relative
            // to the tip's parent and shifts it 50 right and m_tipOffset up; with the starting
            // offset, a tenant mapping to (0,0) puts the tip at (50,150).
            tip.transform.localPosition = Tools.WorldToLocalPoint(tip.transform.parent, tData.Position) + new Vector3(50, m_tipOffset, 0);
        }

        private void SetTenantSatisfactionTipPos(GameObject tip, TenantData tData)
        {
            tip.transform.localPosition = Tools.WorldToLocalPoint(tip.transform.parent, tData.Position) + new Vector3(50, m_tipOffset, 0);
        }

        private void SetMosaicTipPos(GameObject tip, TenantData tData)
        {
            float size = 2;
            // Unlike the other tips, the mosaic sits on the tenant's MosaicGameObject position
            // with no offset.
            tip.transform.localPosition = Tools.WorldToLocalPoint(tip.transform.parent, tData.MosaicGameObject.position);

            float cameraRatio = BuildManager.Instance.cameraCrtl.GetCameraRatio();

            // Scale shrinks as the camera ratio grows: 2 minus 0.7 times the ratio, then type 0
            // keeps 35% and type 1 keeps 60%, other types the full value. With a ratio of 1 the
            // base is 1.3, giving 0.455 for type 0, 0.78 for type 1 and 1.3 for type 2.
            float scale = (size - cameraRatio * 0.7f);

            // OnMosaic stores the type before any call here, so the key is present.
            if (mosaicTypeDic[tData.Id] == 0)
            {
                scale *= 0.35f;
            }
            else if (mosaicTypeDic[tData.Id] == 1)
            {
                scale *= 0.6f;
            }

            tip.transform.localScale = new Vector3(scale, scale, scale);
            
        }

        private void OnTenantHeadGoodsUI(TenantData tData, Vector3 pos, RoomGoodsData rgData, bool isShow)
        {
            // Null tenant or goods data ends the call before any dictionary or clone is touched.
            if (tData == null)
            {
                Debug.Log("--- tData为空，请检查");
                return;
            }
            if (rgData == null)
            {
                Debug.Log("--- rgData为空，请检查");
                return;
            }
            tenantDataDic[tData.Id] = tData;

            GameObject tip;
            if (!tenantBuildItemTipDic.ContainsKey(tData.Id))
            {
                tip = TenantTip.AddChild(TenantBuildItemTip);
                tenantBuildItemTipDic[tData.Id] = tip;
            }
            else
            {
                tip = tenantBuildItemTipDic[tData.Id];
            }
            // The icon is set on every call, even when hiding, so a reused clone holds the last
            // goods sent.
            tip.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = rgData.ConfigData.iconSprite;

            // A shown tip is placed at once instead of waiting for the next Update.
            if (isShow)
            {
                UpdateTipOffset();
                SetTenantBuildItemTipPos(tip, tData);
            }
            tip.SetActive(isShow);

            // 互斥，房客tip只存在一个
            if (isShow && tenantSatisfactionTipDic.ContainsKey(tData.Id))
            {
                tenantSatisfactionTipDic[tData.Id].SetActive(false);
            }
        }

        /// <summary>
        /// 处理房客头上关于好恶的icon，剩余好恶 or 嫌恶
        /// </summary>
        /// <param name="tData"></param>
        /// <param name="isLike"></param>
        /// <param name="isShow"></param>
        private void OnLikeGoods(TenantData tData, bool isLike, bool isShow)
        {
            if (tData == null)
            {
                Debug.Log("--- tData为空，请检查");
                return;
            }
            tenantDataDic[tData.Id] = tData;

            GameObject satisfactionTip;
            if (!tenantSatisfactionTipDic.ContainsKey(tData.Id))
            {
                satisfactionTip = TenantTip.AddChild(TenantSatisfactionTip);
                tenantSatisfactionTipDic[tData.Id] = satisfactionTip;
            }
            else
            {
                satisfactionTip = tenantSatisfactionTipDic[tData.Id];
            }

            if (isShow)
            {
                UpdateTipOffset();
                SetTenantSatisfactionTipPos(satisfactionTip, tData);
            }
            satisfactionTip.SetActive(isShow);

            // 互斥，房客tip只存在一个
            if (isShow && tenantBuildItemTipDic.ContainsKey(tData.Id))
            {
                tenantBuildItemTipDic[tData.Id].SetActive(false);
            }

            // Exactly one icon is active: Satisfaction when isLike is true, NotSatisfaction
            // otherwise, whether the tip is shown or hidden.
            GameObject satisfaction = satisfactionTip.transform.Find("IconBg/Satisfaction").gameObject;
            GameObject notSatisfaction = satisfactionTip.transform.Find("IconBg/NotSatisfaction").gameObject;
            satisfaction.SetActive(isLike);
            notSatisfaction.SetActive(!isLike);
        }

        /// <summary>
        /// Destroys and forgets only the tenant's item and satisfaction clones when present; mosaic
        /// clones and stored data stay until Clear.
        /// </summary>
        private void OnTenantHeadUIDelete(TenantData data)
        {
            if (tenantBuildItemTipDic.ContainsKey(data.Id))
            {
                Destroy(tenantBuildItemTipDic[data.Id]);
                tenantBuildItemTipDic.Remove(data.Id);
            }
            if (tenantSatisfactionTipDic.ContainsKey(data.Id))
            {
                Destroy(tenantSatisfactionTipDic[data.Id]);
                tenantSatisfactionTipDic.Remove(data.Id);
            }
        }

        /// <summary>
        /// 处理播放贴片动画
        /// </summary>
        /// <param name="tData">贴片播放的房客</param>
        /// <param name="type">0为主角扣篮贴片，1为主角飞过来的贴片， 2为其他房客贴片</param>
        /// <param name="isShow"></param>
        private void OnMosaic(TenantData tData, int type, bool isShow)
        {
            if (tData == null)
            {
                Debug.Log("--- tData为空，请检查");
                return;
            }
            tenantDataDic[tData.Id] = tData;

            // The type is stored before placement because SetMosaicTipPos reads it to scale the
            // clone.
            mosaicTypeDic[tData.Id] = type;

            GameObject mosaicTip;
            if (!mosaicTipDic.ContainsKey(tData.Id))
            {
                mosaicTip = TenantTip.AddChild(Mosaic);
                mosaicTipDic[tData.Id] = mosaicTip;
            }
            else
            {
                mosaicTip = mosaicTipDic[tData.Id];
            }

            if (isShow)
            {
                SetMosaicTipPos(mosaicTip, tData);
            }
            mosaicTip.SetActive(isShow);
        }
    }
}
