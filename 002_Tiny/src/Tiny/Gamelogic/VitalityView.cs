/*
 * Shows the player's vitality as a fill bar, a "current/max" label and a countdown to the next
 * recovery, and polls that countdown once a second. When the countdown reaches zero it asks
 * GlobalServer to recover vitality, and vitality signals redraw the widget. Tapping the icon
 * starts tenant recruiting after two checks, the tenant cap and zero vitality, and grays the icon
 * while the cap is reached. A looping tween bobs the shouzhi object, which signals show or hide.
 */
using DG.Tweening;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class VitalityView : MonoBehaviour
    {
        private Image countBar;
        private Text count;
        private Text time;
        private GameObject shouzhi;
        private GameObject grayIcon;

        private Sequence mySequence;

        private void Awake()
        {
            countBar = transform.Find("CountBg/CountBar").GetComponent<Image>();
            count = transform.Find("Count").GetComponent<Text>();
            time = transform.Find("Time").GetComponent<Text>();
            shouzhi = transform.Find("ShouZhi").gameObject;
            grayIcon = transform.Find("Icon/GrayIcon").gameObject;
            // Both tweens are built from the same starting y, so the loop moves up 30 units over
            // 0.7 s and back down over 0.7 s.
            Tweener t1 = shouzhi.transform.DOLocalMoveY(shouzhi.transform.localPosition.y + 30, 0.7f);
            Tweener t2 = shouzhi.transform.DOLocalMoveY(shouzhi.transform.localPosition.y, 0.7f);

            mySequence = DOTween.Sequence();
            mySequence.Append(t1);
            mySequence.Append(t2);
            // A loop count of -1 repeats the sequence without end, so OnDestroy must kill it.
            mySequence.SetLoops(-1);

            EventTriggerListener.Get(transform.Find("Icon").gameObject).onClick = OnClickVitalityIcon;
            Singleton<SignalManager>.Instance.playerPropertyUpdate.AddListener(OnPlayerPropertyUpdate);
            Singleton<SignalManager>.Instance.VitalityUpdate.AddListener(OnVitalityUpdate);
            Singleton<SignalManager>.Instance.UpdateMainCityViewTenantCount.AddListener(OnUpdateMainCityViewTenantCount);
            Singleton<SignalManager>.Instance.ShowVitalityViewFinger.AddListener(OnShowVitalityViewFinger);
            // SecondRefresh runs at once and then every second for as long as this component is
            // active.
            InvokeRepeating(nameof(SecondRefresh), 0, 1);
        }

        private void Start()
        {
            // Both values are cast to float before dividing; for example 3 vitality with a max of
            // 10 gives a fill of 0.3 and the label "3/10", whereas integer division would give 0.
            countBar.fillAmount =
                (float) Singleton<GameData>.Instance.Vitality / (float) Tiny.Config.InitConfig.vitality_max;
            count.text = Singleton<GameData>.Instance.Vitality + "/" + Tiny.Config.InitConfig.vitality_max;
            UpdateTime();
            shouzhi.SetActive(false);
        }

        private void OnDestroy()
        {
            mySequence?.Kill(false);
            Singleton<SignalManager>.Instance.playerPropertyUpdate.RemoveListener(OnPlayerPropertyUpdate);
            Singleton<SignalManager>.Instance.VitalityUpdate.RemoveListener(OnVitalityUpdate);
            Singleton<SignalManager>.Instance.UpdateMainCityViewTenantCount.RemoveListener(OnUpdateMainCityViewTenantCount);
            Singleton<SignalManager>.Instance.ShowVitalityViewFinger.RemoveListener(OnShowVitalityViewFinger);
        }

        private void Update()
        {
        }


        private void UpdateSelf()
        {
            countBar.fillAmount =
                (float) Singleton<GameData>.Instance.Vitality / (float) Tiny.Config.InitConfig.vitality_max;
            count.text = Singleton<GameData>.Instance.Vitality + "/" + Tiny.Config.InitConfig.vitality_max;
            UpdateTime();

            //租客数量达到上限,灰度
            int curCount = MonoEngine.MonoSingleton<Tiny.Battle.BattleModel>.Instance.CountCurTenantsNum();
            int maxCount = MonoEngine.MonoSingleton<Tiny.Battle.BattleModel>.Instance.CountMaxTenantsNum();
            // The icon is grayed whenever the current tenant count has reached or passed the
            // maximum.
            if (curCount >= maxCount)
            {
                grayIcon.SetActive(true);
            }
            else
            {
                grayIcon.SetActive(false);
            }
        }


        private int UpdateTime()
        {
            if (Singleton<GameData>.Instance.Vitality < Tiny.Config.InitConfig.vitality_max)
            {
                time.gameObject.SetActive(true);
                // Converts the millisecond timestamp to seconds and adds GameData.timeDifference,
                // so now is in server seconds.
                int now = (int) (Tools.GetTimestamp() / 1000) + Singleton<GameData>.Instance.timeDifference;
                int totalTime = 0;
                // With no recorded recovery (0 or less), the countdown shows a full interval from
                // now. Otherwise, with a 5 minute interval, a last recovery at 1000 and now at
                // 1200, the target is 1300 and 100 seconds remain.
                if (Singleton<GameData>.Instance.LastRecoveryTime <= 0)
                {
                    totalTime = now + Tiny.Config.InitConfig.vitality_recover_time * 60;
                }
                else
                {
                    totalTime = Singleton<GameData>.Instance.LastRecoveryTime +
                                Tiny.Config.InitConfig.vitality_recover_time * 60;
                }

                int stayTime = totalTime - now;
                if (stayTime >= 0)
                {
                    time.text = Tools.TimeFormat1(stayTime);
                }

                // A countdown that has passed is clamped to 0 and leaves the label as it was; 0 is
                // the value SecondRefresh waits for.
                if (stayTime < 0)
                {
                    stayTime = 0;
                }

                return stayTime;
            }
            else
            {
                time.gameObject.SetActive(false);
                // -1 marks full vitality, with the timer hidden, so SecondRefresh sends no
                // request.
                return -1;
            }
        }

        void SecondRefresh()
        {
            //更新体力
            int itime = UpdateTime();
            // Only an exact 0 sends the recovery request; a positive value or -1 does nothing.
            if (itime == 0)
            {
                Singleton<GlobalServer>.Instance.Req_C2SRecoverVitality();
            }
        }

        void OnClickVitalityIcon(GameObject go)
        {
            Debug.Log("点击体力按钮");
            //租客数量达到上限
            int curCount = MonoEngine.MonoSingleton<Tiny.Battle.BattleModel>.Instance.CountCurTenantsNum();
            int maxCount = MonoEngine.MonoSingleton<Tiny.Battle.BattleModel>.Instance.CountMaxTenantsNum();
            // The tenant cap is checked before vitality, so at the cap the cap message shows even
            // when vitality is zero.
            if (curCount >= maxCount)
            {
                PopupBoxManager.ShowFlutterPopupBox("租客数量达到上限");
                return;
            }

            // Zero vitality opens the ad popup for low vitality in place of recruiting.
            if (Singleton<GameData>.Instance.Vitality == 0)
            {
                MonoSingleton<AdManager>.Instance.ShowVitalityDeficitPopupBox();
                return;
            }

            OnShowVitalityViewFinger(false);
            // Recruiting opens only after the vitality effect finishes playing, and the hint is
            // hidden first.
            Singleton<EffectManager>.Instance.ShowVitality().playEndAction = () =>
            {
                Debug.Log("开始寻找租客");
                Singleton<TenantDataManager2>.Instance.OpenTenantRecruit();
            };
            // The sound is delayed 0.2 s rather than played at once.
            Timers.vp_Timer.In(0.2f, () => { AudioManager.Instance.PlayEffect("zjm_recruit"); });
        }

        private void OnPlayerPropertyUpdate(string name)
        {
            // Compares against the enum name, so only the vitality attribute redraws the widget.
            if (name == ProtoVO.AttrName.vitality.ToString())
            {
                UpdateSelf();
            }
        }

        private void OnVitalityUpdate()
        {
            UpdateSelf();
        }

        private void OnUpdateMainCityViewTenantCount(int curCount, int maxCount)
        {
            // Uses the counts sent with the signal rather than asking BattleModel again, with the
            // same rule as UpdateSelf.
            if (curCount >= maxCount)
            {
                grayIcon.SetActive(true);
            }
            else
            {
                grayIcon.SetActive(false);
            }
        }

        public void ClickRent()
        {
            OnClickVitalityIcon(null);
        }

        private void OnShowVitalityViewFinger(bool value)
        {
            shouzhi.SetActive(value);
        }
    }
}
