/*
 * Hang-up reward popup inside the technology view. Its widgets are tagged with UIPath paths, and
 * OnInjectComplete then wires the buttons and the ad callback. UpdateView reads the total level,
 * per-minute income, accumulated income and fill fraction from TechnologyModel, and passes the
 * fraction to the _CD shader value. A claim either sends the reward request at once or shows an ad
 * first and sends it from OnAdComplete. The model's reward response then calls UpdateView again.
 */
using System.Collections.Generic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    [System.Serializable]
    public class TechnologyTip : InjectInterface
    {
        /// <summary>
        /// Resolved when the popup object is created, so TechnologyContext and its model must
        /// already exist by then.
        /// </summary>
        private TechnologyModel model = ContextBase<TechnologyContext>.Instance.GetModel<TechnologyModel>();

        public GameObject obj { get; set; }

        [UIPath("Bg/CloseBtn")] //界面返回
        public UIEventListener closeBtn;

        [UIPath("LvInfo")] //等级文本
        public Text lvInfoTex;

        [UIPath("Profit/Value")] //收益文本
        public Text profitTex;

        [UIPath("TotalProfit/CD")] //总收益CD
        public GameObject cdObj;
        [UIPath("TotalProfit/Info/Value")] //总收益文本
        public Text totalProfitTex;

        [UIPath("ReceiveBtn")] //直接领取按钮
        public UIEventListener receiveBtn;
        [UIPath("AdReceiveBtn")] //广告领取按钮
        public UIEventListener adReceiveBtn;

        private AdData adData;

        public Material cdMat;

        public void OnInjectComplete(List<object> components)
        {
            closeBtn.onClick += OnClick;
            receiveBtn.onClick += OnClick;
            adReceiveBtn.onClick += OnClick;

            // AdManager outlives this popup, so Destroy must remove this handler.
            MonoSingleton<AdManager>.Instance.adCloseCallback += OnAdComplete;
            adData = MonoSingleton<AdManager>.Instance.CreateAdData(11601);
            cdMat = cdObj.GetComponent<MeshRenderer>().material;
            UpdateView();
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        public void UpdateView()
        {
            lvInfoTex.text = model.CountCardLevels(0).ToString();
            profitTex.text = Tools.MoneyChange(model.CountProfit()) + "/分钟";
            totalProfitTex.text = Tools.MoneyChange(model.CountTotalProfit());
            float per = model.CountTotalRewardPer();
            // The fill fraction (0 to 1) is scaled by 0.65 before it reaches the shader.
            cdMat.SetFloat("_CD", per * 0.65f);
        }

        public void Destroy()
        {
            MonoSingleton<AdManager>.Instance.adCloseCallback -= OnAdComplete;
        }

        /// <summary>
        /// 按钮点击回调
        /// </summary>
        private void OnClick(UIEventListener go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (go.Equals(closeBtn))
            {
                obj.SetActive(false);
            }      

            if (go.Equals(receiveBtn))
            {
                // The popup closes whether or not the model's time guard lets the request through.
                model.ReqHangUpReward(-1);
                obj.SetActive(false);
            }

            if (go.Equals(adReceiveBtn))
            {
                // Same 65-unit guard as the model, checked before any ad is shown, so no ad plays
                // when nothing can be claimed.
                if (Singleton<GameData>.Instance.LocalTime - model.hangupStartTime < 65)
                {
                    PopupBoxManager.ShowFlutterPopupBox("没有可领取的收益！");
                    obj.SetActive(false);
                    return;
                }
                // The reward is requested later, from OnAdComplete.
                MonoSingleton<AdManager>.Instance.ShowAd(adData.typeId);
                obj.SetActive(false);
            }
        }

        /// <summary>
        /// 广告观看完成
        /// </summary>
        private void OnAdComplete(AdData madData)
        {
            // adCloseCallback fires for every ad shown through AdManager; only the ad data created
            // for this popup passes this reference comparison.
            if (this.adData != madData)
            {
                return;
            }    
            model.ReqHangUpReward(madData.typeId);

        }
    }
}
