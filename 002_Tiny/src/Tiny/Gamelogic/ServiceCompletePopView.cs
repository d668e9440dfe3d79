/*
 * Shows a short notice that a tenant's service finished, with the tenant's rent icon and the
 * service name, and hides itself after 2 seconds. One timer handle is shared by the whole view.
 * UpdateView cancels it before scheduling, so a new notice restarts the countdown, and OnDestroy
 * cancels it so Hide never runs on a destroyed view.
 */
using System.Collections.Generic;
using DG.Tweening;
using MonoEngine;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Timers;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class ServiceCompletePopModel : ViewModelBase
    {
    }
    
    public class ServiceCompletePopView : UnityGuiView<ServiceCompletePopModel>
    {
        [UIPath("Info/Icon")]public Image icon;
        [UIPath("Info/Info")]public Text info;
        private vp_Timer.Handle timer = new vp_Timer.Handle();
        
        protected override void Awake()
        {
            base.Awake();
        }
        
        public override void OnInjectComplete(List<object> components)
        {
            base.OnInjectComplete(components);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            timer.Cancel();
        }

        public void UpdateView(int tenantId,int serviceId)
        {
            RentTenantConfig tenant = MonoSingleton<BattleModel>.Instance.GetTenantData(tenantId).cfg;
            icon.sprite = resourceLoader.LoadAsset<Sprite>(tenant.RentIcon);
            // A fixed suffix is appended to the service name.
            info.text = ConfigManager.Instance.Get<RentRequireConfig>(serviceId).RequireName+ "完成了!";
            timer.Cancel();
            vp_Timer.In(2, () =>
            {
                Hide();
            }, timer);
            AudioManager.Instance.PlayEffect("fw_service_notice");
        }
    }
}
